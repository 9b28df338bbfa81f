/*
 * Kills a pedestrian when a collider named Car_player1 or collider enters its trigger: it spawns a
 * man or woman blood effect 0.8 units above this object, frees the pedestrian's slot in
 * res_Man.man and destroys man.
 */
using UnityEngine;

public class Death_man : MonoBehaviour
{
	public  Ai_Man ai_Man;
	public GameObject man;
	public bool woman;

	void OnTriggerEnter(Collider other)
	{

	if(other.name=="Car_player1"){
	GameObject blood;
	if(woman){
	blood=(GameObject)Instantiate(Resources.Load("Blood_woman",typeof(GameObject)));}
	else
	{
	blood=(GameObject)Instantiate(Resources.Load("Blood_man",typeof(GameObject)));
	}	
	blood.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y+0.8f,gameObject.transform.position.z);
	// Clears the same slot Ai_Man clears when it walks out of lifeDistance.
	ai_Man.res_Man.man[ai_Man.i]=0;
	Destroy(man);
	}

	if(other.name=="collider"){
	GameObject blood;
	if(woman){
	blood=(GameObject)Instantiate(Resources.Load("Blood_woman",typeof(GameObject)));}
	else
	{
	blood=(GameObject)Instantiate(Resources.Load("Blood_man",typeof(GameObject)));
	}	
	blood.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y+0.8f,gameObject.transform.position.z);
	ai_Man.res_Man.man[ai_Man.i]=0;
	Destroy(man);
	}

	}
}
