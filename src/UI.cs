using UnityEngine;
using UnityEngine.UI;
public class UI : MonoBehaviour
{
	public static int Click;
	public static int butt;
	public static string button = null;
	public static float x;
	public static float y;
	public static float x1;
	public static float y1;
	public static bool TouchPad;

	void Awake()
	{
	 TouchPad=false;
	}
	/// <summary>
	/// With TouchPad set, only touches are read and mode other than 0 does nothing; otherwise the
	/// mouse is used.
	/// </summary>
	public static void ButtonPick(Camera GUICam, int mode)
	{
	if(TouchPad){
	if(mode==0){
	foreach (Touch touch in Input.touches)
	{

	if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
	{
	RaycastHit hit;
	Ray guiRay = GUICam.ScreenPointToRay(new Vector3(touch.position.x,touch.position.y,-100));
	Physics.Raycast(guiRay, out hit);
	
	// While a touch hits a collider, its name and hit point are stored; Click goes to 1 on the
	// first such frame and stays there until the touch ends.
	if(hit.collider!=null)
	{
	x=hit.point.x;
	y=hit.point.y;
	x1=hit.collider.transform.position.x;
	y1=hit.collider.transform.position.y;
	button=hit.collider.name;
	if(Click==0){Click=1;}
	}

	}
	else
	{

// A press counts as a button tap only on release: butt is 1 for the one call after Click was 1,
// then 0 on later calls.
if(Click==1)
{
	butt=1;
	Click=0;
}
else
{

	button=null;
	butt=0;



}


	}
	
	}}
	else{
	}
	}else{
	if (mode == 0)
	{
	if (Input.GetMouseButton(0))
	{
	RaycastHit hit;
	Ray guiRay = GUICam.ScreenPointToRay(new Vector3( Input.mousePosition.x, Input.mousePosition.y, -100));
	Physics.Raycast(guiRay, out hit);
	if (hit.collider != null)
	{
	x=hit.point.x;
	y=hit.point.y;
	x1=hit.collider.transform.position.x;
	y1=hit.collider.transform.position.y;

	button=hit.collider.name;
 
	if(Click==0){Click=1;}
	}
	}
	else
	{

if(Click==1)
{
	butt=1;
	Click=0;
}
else
{

	button=null;
	butt=0;

}

	}
	}
	else
	{
	// With mode other than 0, only the hit point is stored, and with no hit it keeps the default
	// zero point.
	RaycastHit hit;
	Ray guiRay = GUICam.ScreenPointToRay(new Vector3( Input.mousePosition.x, Input.mousePosition.y, -100));
	Physics.Raycast(guiRay, out hit);
	
x=hit.point.x;
y=hit.point.y;

	}
}}

}
