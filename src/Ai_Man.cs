/*
 * Moves a pedestrian that walks straight ahead until a point_man trigger sometimes gives it a
 * target, then heads there and stops within targetDistance. Beyond lifeDistance from res_Man it
 * clears res_Man.man[i] and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ai_Man : MonoBehaviour
{
	public Res_Man res_Man;
	public int i;


	private CharacterController controller;
	private Animator animator;
	public float speedMove = 0.1f;
	private float targetDistance= 2.0f;
	private float lifeDistance= 40.0f;
	private Vector3 target;
	private bool move;

	void Start(){
		target=Vector3.zero;
		move=false;
	animator = GetComponent<Animator>();
	controller = GetComponent<CharacterController>();
		speedMove= Random.Range(0.02f, 0.05f);
		targetDistance= 2.0f;
		lifeDistance= 40.0f;

	}
	void FixedUpdate()
	{
	if(move){
			float distOfTarget=(target-transform.position).magnitude;
			// Inside 3 units the step drops to 0.01; otherwise a fresh random step of 0.02 to 0.05
			// is drawn every physics step.
			if(distOfTarget<3.0f){speedMove= 0.01f;}else{speedMove= Random.Range(0.02f, 0.05f);}
		if(distOfTarget<targetDistance){
			move=false;
			animator.SetInteger("switch",0);
		}else
		{
		transform.LookAt(target);
		controller.Move(transform.forward * speedMove);
		animator.SetInteger("switch",1);

		}}else{
		controller.Move(transform.forward * speedMove);
		animator.SetInteger("switch",1);

		}

		if((res_Man.transform.position-transform.position).magnitude>lifeDistance){res_Man.man[i]=0;Destroy(this.gameObject);}

	}

void OnTriggerStay(Collider other)
	{
if(!move){
		if(other.name=="point_man"){

		if((other.transform.position-transform.position).magnitude>targetDistance+1.0f){
		// The int range excludes 10, so each step inside the trigger has a 1 in 10 chance.
		if(Random.Range(0, 10)==5){
	target=new Vector3(other.transform.position.x,transform.position.y,other.transform.position.z);
		move=true;	

		}
		}
}}
		
	}


}
