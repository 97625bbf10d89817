using UnityEngine;

public class BikeController : MonoBehaviour
{
	Animation bike;
	public GameObject effect;
	public GameObject effect1;
	
	public static BikeController bikeControllerObject;
	
	int tempCounter =0;
	
	bool tempBool=false;
	
	void Start ()
	{
		bike = GetComponent<Animation>();
		bike.Play("move");
		bikeControllerObject=this;
	}
	
	void Update()
	{
		tempCounter++;
		if(tempCounter%5==0)
		{
			if(tempBool)
				tempBool=false;
			else
				tempBool=true;
		}
		
		if(tempBool)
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
