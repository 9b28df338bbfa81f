/*
 * Holds a car's views, body and interior, and gives it a random name_car from 0 to 10000.
 */
using UnityEngine;

public class Cameras : MonoBehaviour
{
	public GameObject[] View;

	public string name_car;
	public GameObject car_body;
	public GameObject car_salon;

	void Start ()
	{
	name_car=""+(int)Mathf.Round(Random.Range(0f,100f)*100f);

	}
	
}
