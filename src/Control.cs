/*
 * Turns the button UI picks into game actions each frame: the joystick offset, replay and quit
 * from the end menu and, unless Pause is set, getting in or out of the car and cycling its views.
 * by_auto_btn being shown marks the in-car state, which enables the view button and lets
 * FixedUpdate drive car_transform.
 */
using UnityEngine;

public class Control : MonoBehaviour
{
	public Camera GUICam;
	public Cam cam;
	public GameObject player;
	public GameObject ugon;
	public GameObject by_auto_btn;
	public GameObject end_menu;
	public GameObject life_bar;
	public GameObject car_body;
	public GameObject car_salon;
	public Transform car_transform;
	public GameObject[] View=new GameObject[5];
	public string name_car="";
	public Vector2 xy_move;
	public bool Pause;
	public bool Replay;
	public bool Quit;
	public float speedCar = 0.2f;
	public float speedRotation = 2.0f;
	private int view;

	void Update()
	{
	UI.ButtonPick(GUICam,0);
	if(UI.button=="joystick"){xy_move=new Vector2(UI.x-UI.x1,UI.y-UI.y1);}else{xy_move=Vector2.zero;}

	if(UI.butt==1){
	if(UI.button=="replay"){
	Replay=true;
	end_menu.SetActive(false);
	Time.timeScale=1f;
	// Reloading destroys this Control and builds a new one; timeScale goes back to 1 first because
	// an ended game leaves it at 0.
	Application.LoadLevel(0);
	}
	if(UI.button=="quit"){
	Quit=true;
	end_menu.SetActive(false);
	Application.Quit();
	}
	if(!Pause){
	if(UI.button=="ugon"){
	// Car_detected stops with the player, so the prompt is hidden here.
	ugon.SetActive(false);
	player.SetActive(false);
	by_auto_btn.SetActive(true);
	car_transform.name="Car_player1";
	Show_view(0);
	}
	if(UI.button=="by_auto"){
	car_transform.name="Car_player";
	by_auto_btn.SetActive(false);
	// 3 units to the car's left, in the car's own frame.
	player.transform.position=car_transform.position+car_transform.rotation*new Vector3(-3.0f,0,0);
	player.SetActive(true);
	cam.target=player.transform;
	cam.Switch=true;
	car_body.SetActive(true);
	car_salon.SetActive(false);
	}
	if(UI.button=="view"&&by_auto_btn.activeSelf){Show_view((view+1)%View.Length);}
	}}
	}

	// Only view 0 orbits the car and shows its body; the others sit in it and show the salon.
	void Show_view(int k)
	{
	view=k;
	cam.target=View[k].transform;
	cam.Switch=k==0;
	car_body.SetActive(k==0);
	car_salon.SetActive(k!=0);
	}

	void FixedUpdate()
	{
	if(by_auto_btn.activeSelf){
	float move=xy_move.y;
	float turn=xy_move.x;
	// Keys override the stick, and later ones win: S over W, D over A.
	if(Input.GetKey(KeyCode.W)){move=1.0f;}
	if(Input.GetKey(KeyCode.S)){move=-1.0f;}
	if(Input.GetKey(KeyCode.A)){turn=-1.0f;}
	if(Input.GetKey(KeyCode.D)){turn=1.0f;}
	// Each step moves 0.2 times move and turns 2 degrees times turn; only the yaw is kept.
	car_transform.position+=car_transform.forward*speedCar*move;
	car_transform.eulerAngles=new Vector3(0.0f, car_transform.eulerAngles.y+speedRotation*turn, 0.0f);
	}
	}
}
