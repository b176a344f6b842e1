/*
 * MonoBehaviour that exposes an int array and a string with default values.
 */
using UnityEngine;

public class MyExampleScript : MonoBehaviour {
    public int[] intArray = { 1, 2, 3, 4, 5 };
    public string myString = "myString";

}
