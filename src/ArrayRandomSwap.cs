/*
 * Returns a randomly reordered copy of an array for several element types, through the static
 * Instance set in Start. Every overload runs the same retry loop: it draws a random source index,
 * skips it if already taken, and otherwise copies that element into the next free output slot. The
 * counter, indx and randomNo fields are shared scratch state that every call overwrites, and the
 * result is also kept in the matching public temp field.
 */
using UnityEngine;

public class ArrayRandomSwap : MonoBehaviour {
	
	public int[] tempInt;
	public float[] tempFloat;
	public string[] tempString;
	public GameObject[] tempGameObject;
	public Transform[] tempTransform;
	public GUITexture[] tempGUITexture;
	public GUIText[] tempGUIText;

	int counter;
	int[] indx;
	int randomNo;
	
	/// <summary>
	/// Assigned in Start, so it is null for callers that run before this component's Start.
	/// </summary>
	public static ArrayRandomSwap Instance;
	
	private int[] a = new int[]{1,2,3,4,5};
	
	void Start(){
		Instance = this;
	}
	
	/// <summary>
	/// Example with {10,20,30}: drawing 1 gives output {20,…}; drawing 1 again is rejected; drawing
	/// 0 then 2 yields {20,10,30}. An empty array returns an empty array at once, and a null array
	/// throws on Length.
	/// </summary>
	public int[] SwapRandomInt(int[] myArray){
		counter = myArray.Length;
		tempInt = new int[counter];
		indx = new int[counter];
		for(int i = 0; i<counter; i++){
			// Slots start at -1 so that source index 0 is not mistaken for an already used index.
			indx[i] = -1;
		}
		while(counter>0){
			// Random.Range with int arguments excludes the maximum, so draws run from 0 to
			// Length-1; repeated draws make the loop try again until an unused index comes up.
			randomNo = Random.Range(0,myArray.Length);
		  	if(System.Array.IndexOf(indx,randomNo)==-1){
				// Length - counter is the next output slot: 0 on the first success, Length-1 on
				// the last.
				indx[myArray.Length - counter] = randomNo;
				tempInt[myArray.Length - counter] = myArray[randomNo];
				counter--;
			}		
		}
		return tempInt;
	}
	
	public float[] SwapRandomFloat(float[] myArray){
		counter = myArray.Length;
		tempFloat = new float[counter];
		indx = new int[counter];
		for(int i = 0; i<counter; i++){
			indx[i] = -1;
		}
		while(counter>0){
			randomNo = Random.Range(0,myArray.Length);
		  	if(System.Array.IndexOf(indx,randomNo)==-1){
				indx[myArray.Length - counter] = randomNo;
				tempFloat[myArray.Length - counter] = myArray[randomNo];
				counter--;
			}		
		}
		return tempFloat;
	}
	
	public string[] SwapRandomString(string[] myArray){
		counter = myArray.Length;
		tempString = new string[counter];
		indx = new int[counter];
		for(int i = 0; i<counter; i++){
			indx[i] = -1;
		}
		while(counter>0){
			randomNo = Random.Range(0,myArray.Length);
		  	if(System.Array.IndexOf(indx,randomNo)==-1){
				indx[myArray.Length - counter] = randomNo;
				tempString[myArray.Length - counter] = myArray[randomNo];
				counter--;
			}		
		}
		return tempString;
	}
	
	public GameObject[] SwapRandomGameObject(GameObject[] myArray){
		counter = myArray.Length;
		tempGameObject = new GameObject[counter];
		indx = new int[counter];
		for(int i = 0; i<counter; i++){
			indx[i] = -1;
		}
		while(counter>0){
			randomNo = Random.Range(0,myArray.Length);
		  	if(System.Array.IndexOf(indx,randomNo)==-1){
				indx[myArray.Length - counter] = randomNo;
				tempGameObject[myArray.Length - counter] = myArray[randomNo];
				counter--;
			}		
		}
		return tempGameObject;
	}
	
	public Transform[] SwapRandomTransform(Transform[] myArray){
		counter = myArray.Length;
		tempTransform = new Transform[counter];
		indx = new int[counter];
		for(int i = 0; i<counter; i++){
			indx[i] = -1;
		}
		while(counter>0){
			randomNo = Random.Range(0,myArray.Length);
		  	if(System.Array.IndexOf(indx,randomNo)==-1){
				indx[myArray.Length - counter] = randomNo;
				tempTransform[myArray.Length - counter] = myArray[randomNo];
				counter--;
			}		
		}
		return tempTransform;
	}
	
	/// <summary>
	/// Overloads SwapRandomTransform by parameter type; the body follows the same steps as the
	/// other overloads.
	/// </summary>
	public GUITexture[] SwapRandomTransform(GUITexture[] myArray){
		counter = myArray.Length;
		tempGUITexture = new GUITexture[counter];
		indx = new int[counter];
		for(int i = 0; i<counter; i++){
			indx[i] = -1;
		}
		while(counter>0){
			randomNo = Random.Range(0,myArray.Length);
		  	if(System.Array.IndexOf(indx,randomNo)==-1){
				indx[myArray.Length - counter] = randomNo;
				tempGUITexture[myArray.Length - counter] = myArray[randomNo];
				counter--;
			}		
		}
		return tempGUITexture;
	}
	
	public GUIText[] SwapRandomTransform(GUIText[] myArray){
		counter = myArray.Length;
		tempGUIText = new GUIText[counter];
		indx = new int[counter];
		for(int i = 0; i<counter; i++){
			indx[i] = -1;
		}
		while(counter>0){
			randomNo = Random.Range(0,myArray.Length);
		  	if(System.Array.IndexOf(indx,randomNo)==-1){
				indx[myArray.Length - counter] = randomNo;
				tempGUIText[myArray.Length - counter] = myArray[randomNo];
				counter--;
			}		
		}
		return tempGUIText;
	}
}
