/*
 * Holds two serialized public fields with default values and no behaviour.
 */
using UnityEngine;

public class MyExampleScript : MonoBehaviour 
{
	public int[] intArray = { 1, 2, 3, 4, 5 };
	public string myString = "myString";
}
