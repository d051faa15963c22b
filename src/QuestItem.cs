/*
 * Adds nothing to Quest; its constructor runs Quest's parameterless constructor.
 */
using UnityEngine;
using Assets.Scripts.Core;
using Assets.Scripts.Engine;

public class QuestItem : Quest 
{
	public QuestItem ()
	{
	}
}
