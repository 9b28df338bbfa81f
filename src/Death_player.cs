/*
 * Ends the game when the player's trigger meets Water or Car_player1: it spawns blood, hides the
 * player's renderer, pauses time, shows the end menu and destroys this object.
 */
using UnityEngine;

public class Death_player : MonoBehaviour
{
	public Control control;
	public GameObject player;

	void OnTriggerEnter(Collider other)
	{
	if(other.name=="Water"||other.name=="Car_player1"){
	GameObject blood=(GameObject)Instantiate(Resources.Load("Blood_man",typeof(GameObject)));	
	blood.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y+0.8f,gameObject.transform.position.z);
	player.renderer.enabled = false;
	control.Pause=true;
	Time.timeScale = 0f;
	control.end_menu.SetActive(true);
	Destroy(this.gameObject);
	}

	}


}
