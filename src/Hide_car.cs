/*
 * Each frame, enables the cars within 100 units of this object and disables those farther away.
 */
using UnityEngine;

public class Hide_car : MonoBehaviour
{
	public GameObject[] car;

	void Update()
    {

		for (int i = 0; i < car.Length; i++)
		{

		if ((car[i].transform.position - transform.position).magnitude<100.0f)
		{if(!car[i].activeSelf){car[i].SetActive(true);}
		}else
		{if(car[i].activeSelf){car[i].SetActive(false);};}
		
		}



		}}
