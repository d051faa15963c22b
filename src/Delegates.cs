/*
 * Declares the callback signatures for animation start and end, which receive the animated
 * GameObject, and for highlighting changes, which receive a state flag and a zWrite flag.
 */
using UnityEngine;

public delegate void onAnimationStart(GameObject _object);
public delegate void onAnimationEnd(GameObject _object);

public delegate void HighlightingEventHandler(bool state, bool zWrite);
