using UnityEngine;

public class Car_detected : MonoBehaviour
{
	public GameObject ugon;
	private int contacts;
	public Control control;

    void Start ()
    {
	contacts=0;
    }

    void FixedUpdate ()
    {
	// contacts counts Car_player contacts; it is reset every physics step, so the prompt hides one
	// step after contact ends.
	if(contacts==0){ugon.SetActive(false);}

	contacts=0;
    }
void OnTriggerStay(Collider other)
	{
	// Takes over the parked car's views and id only while the player is on foot.
	if(!control.by_auto_btn.activeSelf){	
		if(other.name=="Car_player"){
		Cameras cameras= other.GetComponent<Cameras>();
		control.car_transform=other.transform;
		control.View[0]=cameras.View[0];
		control.View[1]=cameras.View[1];
		control.View[2]=cameras.View[2];
		control.View[3]=cameras.View[3];
		control.View[4]=cameras.View[4];
		control.name_car=cameras.name_car;

		control.car_body=cameras.car_body;
		control.car_salon=cameras.car_salon;
		ugon.SetActive(true);
		contacts++;
		}

		if(contacts==0){
		control.name_car="";
		}
	}

	}
}
