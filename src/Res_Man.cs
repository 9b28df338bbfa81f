using UnityEngine;

public class Res_Man : MonoBehaviour
{
	public int[] man;

	void OnTriggerStay(Collider other)
	{
	// A point_man inside the trigger gets a pedestrian in the first free slot, at most one a call.
	if(other.name=="point_man"){
	for(int i=0;i<man.Length;i++){
	if(man[i]==0){
	man[i]=1;
	GameObject ai;
	if(Random.Range(0,2)==0){
	ai=(GameObject)Instantiate(Resources.Load("Man",typeof(GameObject)));}
	else
	{
	ai=(GameObject)Instantiate(Resources.Load("Woman",typeof(GameObject)));
	}
	ai.transform.position = other.transform.position;
	Ai_Man ai_Man=ai.GetComponent<Ai_Man>();
	ai_Man.res_Man=this;
	ai_Man.i=i;
	break;
	}}}
	}
}
