/*
 * Tracks one car's health, starting at 100. Each trigger entry by a collider whose name is not on
 * the exclusion list costs one point and plays the hit sound; entering Water zeroes health and
 * ends the game at once. While Control's name_car matches this car, Update scales the life bar
 * and, once health drops below zero, spawns an explosion and pauses with the end menu unless
 * Replay, Quit or the menu is already set.
 */
using UnityEngine;


public class Damage_car : MonoBehaviour
{
	public int health;
	public Control control;
	public Cameras cameras;
	public AudioClip hit;
	public AudioSource damage_audio;
	void Start()
	{
	health=100;
	}

	void Update()
	{
	if(control.name_car==cameras.name_car){
	// At 100 health the bar's x scale is 2.24, at 50 it is 1.12.
	control.life_bar.transform.localScale = new Vector3(health*2.24f/100,0.5f, 1);
	if(health<0){

	

	if(!control.Replay){
	if(!control.Quit){
	// Checking end_menu keeps the explosion from spawning again on every later frame.
	if(!control.end_menu.activeSelf){
	GameObject boom=(GameObject)Instantiate(Resources.Load("Explosion",typeof(GameObject)));	
	boom.transform.position = transform.position;		
	control.Pause=true;
	Time.timeScale = 0f;
	control.end_menu.SetActive(true);
	}}}


	}
	

	}
	}
	void OnTriggerEnter(Collider other)
	{


	if(other.name=="Water"){
	health=0;
	GameObject boom=(GameObject)Instantiate(Resources.Load("Explosion",typeof(GameObject)));	
	boom.transform.position = transform.position;
	control.Pause=true;
	Time.timeScale = 0f;
	control.end_menu.SetActive(true);
	}


	if(other.name!="road")
	{
	if(other.name!="Terrain_land")
	{
	if(other.name!="point_man")
	{
	if(other.name!="point_car")
	{

	if(other.name!="res_man")
	{
	if(other.name!="res_car")
		{


	if(other.name!="Car_detected"){
	      if(other.name!="point"){














	      	if(other.name!="1"){
	      	if(other.name!="2"){
	      	if(other.name!="3"){
	      	if(other.name!="4"){
	      	if(other.name!="5"){
	      	if(other.name!="6"){
	      	if(other.name!="7"){
	      	if(other.name!="8"){
	      	if(other.name!="9"){
	      	if(other.name!="10"){
	      	if(other.name!="11"){
	      	if(other.name!="12"){
	      	if(other.name!="13"){
	      	if(other.name!="14"){
	      	if(other.name!="15"){
	      	if(other.name!="16"){
	      	if(other.name!="17"){
	      	if(other.name!="18"){
	      	if(other.name!="19"){
	      	if(other.name!="20"){
	      	if(other.name!="21"){
	      	if(other.name!="22"){
	      	if(other.name!="23"){
	      	if(other.name!="24"){
	      	if(other.name!="25"){
	      	if(other.name!="26"){
	      	if(other.name!="27"){
	      	if(other.name!="28"){
	      	if(other.name!="29"){
	      	if(other.name!="30"){
	      	if(other.name!="ai_man"){


	    health--;
	    damage_audio.PlayOneShot(hit, 1);
	
		}}}}}}}}}}}}}}}}}}}}}}}}}}}}}}}

		}	}	}	}	}	}	}	}	


		
				   
		
	}
}
