/*
 * Moves the on-foot player with a CharacterController while Control's by_auto_btn is hidden,
 * reading Control.xy_move and the WASD keys every physics step. Forward and turn amounts grow with
 * the square of the stick axis, and the animator's switch is 1 whenever any input moved or turned
 * the player, else 0.
 */
using UnityEngine;

public class Move_player : MonoBehaviour
{
	public Control control;
	public float speedMove = 0.1f;
	public float speedRotation = 3.0f;


	private CharacterController controller;
	private Animator animator;
	void Start(){
	animator = GetComponent<Animator>();
	controller = GetComponent<CharacterController>();
	}
	void FixedUpdate()
	{

if(!control.by_auto_btn.activeSelf){
animator.SetInteger("switch",0);
	if(control.xy_move.y>0.5f){
		// Squaring the axis drops its sign, e.g. y of 0.8 gives 0.64 times speedMove, so the
		// backward branch multiplies by -1.
		controller.Move(transform.forward * speedMove*control.xy_move.y*control.xy_move.y);
		animator.SetInteger("switch",1);
	}else if(control.xy_move.y<-0.5f){
		controller.Move(transform.forward * speedMove*control.xy_move.y*control.xy_move.y*-1.0f);
		animator.SetInteger("switch",1);
	}

	// While pulling back beyond -0.25 the turn directions swap, mirroring steering as when
	// reversing.
	if(control.xy_move.y<-0.25f){
	if(control.xy_move.x<-0.25f){
		transform.eulerAngles=new Vector3(0.0f, transform.eulerAngles.y+speedRotation*control.xy_move.x*control.xy_move.x, 0.0f);
		animator.SetInteger("switch",1);
	}else if(control.xy_move.x>0.25f){
		transform.eulerAngles=new Vector3(0.0f, transform.eulerAngles.y+speedRotation*control.xy_move.x*control.xy_move.x*-1.0f, 0.0f);
		animator.SetInteger("switch",1);
	}
	}else{
if(control.xy_move.x<-0.25f){
		transform.eulerAngles=new Vector3(0.0f, transform.eulerAngles.y+speedRotation*control.xy_move.x*control.xy_move.x*-1.0f, 0.0f);
		animator.SetInteger("switch",1);
	}else if(control.xy_move.x>0.25f){
		transform.eulerAngles=new Vector3(0.0f, transform.eulerAngles.y+speedRotation*control.xy_move.x*control.xy_move.x, 0.0f);
		animator.SetInteger("switch",1);
	}
	}

	// Keys act on top of the stick, so using both adds their moves.
	if(Input.GetKey(KeyCode.W)){
	controller.Move(transform.forward * speedMove);
	animator.SetInteger("switch",1);}
	if(Input.GetKey(KeyCode.S)){
	controller.Move(transform.forward * speedMove*-1.0f);
	animator.SetInteger("switch",1);}
	
	if(Input.GetKey(KeyCode.A)){
	transform.eulerAngles=new Vector3(0.0f, transform.eulerAngles.y+speedRotation*-1.0f, 0.0f);
	animator.SetInteger("switch",1);}

	if(Input.GetKey(KeyCode.D))
	{transform.eulerAngles=new Vector3(0.0f, transform.eulerAngles.y+speedRotation, 0.0f);
	animator.SetInteger("switch",1);}}
	}



}
