/*
 * Loops the bike's move animation, restarting it whenever it stops. It also flickers between two
 * effect objects, switching which renderer shows on every fifth frame, so each stays visible for
 * five frames.
 */
using UnityEngine;

public class BikeController : MonoBehaviour
{
	Animation bike;
	public GameObject effect;
	public GameObject effect1;
	
	public static BikeController bikeControllerObject;
	
	int frameCounter =0;
	
	bool showEffect=false;
	
	void Start ()
	{
		bike = GetComponent<Animation>();
		bike.Play("move");
		bikeControllerObject=this;
	}
	
	void Update()
	{
		frameCounter++;
		if(frameCounter%5==0)
		{
			if(showEffect)
				showEffect=false;
			else
				showEffect=true;
		}
		
		if(showEffect)
		{	
			effect.transform.renderer.enabled=true;
			effect1.transform.renderer.enabled=false;
		}
		else
		{
			effect.transform.renderer.enabled=false;
			effect1.transform.renderer.enabled=true;	
		}
		
		if(!bike.animation.IsPlaying("move"))
		{
		bike.Play("move");
		}
		
	}
}
