/*
 * Destroys its object after 101 physics steps.
 */
using UnityEngine;

public class Del : MonoBehaviour
{
	private int t;

	void Start()
	{
	t=0;
	}

	void FixedUpdate()
	{t++;
	if(t>100){Destroy(this.gameObject);}
	}
}
