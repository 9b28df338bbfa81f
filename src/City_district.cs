/*
 * Every frame, activates each district within 100 units of this object and deactivates the rest,
 * calling SetActive only on a change.
 */
using UnityEngine;

public class City_district : MonoBehaviour
{
	public GameObject[] district;
	
	void Update()
    {

		for (int i = 0; i < district.Length; i++)
		{

		if ((district[i].transform.position - transform.position).magnitude<100.0f)
		{if(!district[i].activeSelf){district[i].SetActive(true);}
}else
		{if(district[i].activeSelf){district[i].SetActive(false);};}
		
		}



		}}
