/*
 * Tracks how many Finish-tagged trigger colliders overlap this object. While exactly four overlap
 * and the Kooper car moves slower than 2 units per second, each frame moves one unit from money
 * into GameManager.money. When money reaches zero, it calls posfin on the LevelManager found on
 * the Game object and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class EndZone : MonoBehaviour 
{
	public LevelManager levelmanager;
	public int count;
	public float time;
	public float addtime = 3;
	public int money = 100;
	public GameObject car;



	public virtual void Start () 
	{
	   levelmanager = GameObject.Find("Game").GetComponent(typeof(LevelManager)) as LevelManager;
	   car = GameObject.Find("Kooper");
	}

	public virtual void Update () 
	{

	if(count == 4)
	if((car.rigidbody.velocity.magnitude<2))
	 {
	     GameManager.money+=1;
	     money-=1;
	     // With the default of 100, this is reached after 100 qualifying frames.
	     if(money == 0)
	     {
	     levelmanager.posfin();
		    
		 Destroy(gameObject);
	}
	}
	}
	public virtual void end () 
	{
		levelmanager.endGame();

		}


	public virtual void OnTriggerEnter (Collider other) 
	{
			if(other.tag == "Finish")
			{
				count++;		
	}
	}

	public virtual void OnTriggerStay (Collider other) 
	{
	
	}


	public virtual void OnTriggerExit (Collider other) 
	{
			if(other.tag == "Finish")
			{
				count--;		
	}
	}
}
