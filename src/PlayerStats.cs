/*
 * Moves and animates a player each frame from CFInput: the horizontal axis turns it, and the
 * vertical axis moves it forward or back at walk speed, or at run speed while Shift is held, with
 * gravity applied through the CharacterController. Health lives in healthbase: ApplyDammage lowers
 * it and shows DeathPanel once it reaches 0, while Update clamps it and plays P1Die. CheckXP runs
 * every frame and levels up when XPbase reaches XPmax, and OnGUI draws the level. Start must run
 * first to fetch the Animation and CharacterController.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerStats : MonoBehaviour {
public int Health = 100; // Player health player has
public int money; // Money player has
public float speed ;
public float speedRun;
public float gravity;
public float jumpSpeed;
public float speedRotate;
public Animation anim;
public GameObject projectile;
public string ae;

public int healthbase;
public int healthmax;
public int healthmin;

public int XPbase = 0;
private int XPmax;

private CharacterController controller;
private float deltaTime = 0.0f;
private Vector3 moveDirection;
private object characterContent;
private bool walk = false;
private bool run_forward = false;
private bool runAnim = false;
private bool idle = false;
private bool Jump = false;

public GameObject DeathPanel;

public int level = 0;

public void Start () {

healthbase = 15;
healthmax = 15;
healthmin = 0;

// Get the Animation component
anim = GetComponent<Animation>();

XPbase = 0;
// The threshold grows by 100 per level, so the XP needed goes 100, then 200, then 300.
XPmax = 100;

controller = GetComponent<CharacterController>();
characterContent = transform.Find("Player");
}
public void Update () {
deltaTime = Time.deltaTime;

//Jump !
if(CFInput.GetButtonDown("Jump"))
{
Jump = true;
}
// Move the player
if((CFInput.GetKey(KeyCode.LeftShift) || CFInput.GetKey(KeyCode.RightShift) ))
{
moveDirection = new Vector3( 0 , 0 , CFInput.GetAxis("Vertical")*speedRun);
runAnim = true;
}
else{
moveDirection = new Vector3( 0 , 0 , CFInput.GetAxis("Vertical")*speed);
runAnim = false;
}

//Animations
if((CFInput.GetKey(KeyCode.UpArrow)|| CFInput.GetKey(KeyCode.DownArrow)))
{
  //Walking
	if(!runAnim)
	{
	  anim.CrossFade("idle", 0.2f);
	}
	//Running Forward
	if(runAnim)
	{
	   anim.CrossFade("run_forward", 0.2f);
	}

}
else{
anim.CrossFade("idle", 0.2f);
}//END ANIMATIONS

//Applying the moving direction
moveDirection = transform.TransformDirection(moveDirection);

// Rotate the player
transform.Rotate(new Vector3 ( 0 , CFInput.GetAxis("Horizontal") * speedRotate * (deltaTime), 0));

// moveDirection is rebuilt each frame, so gravity acts as a constant fall speed, not an
// accumulating acceleration.
moveDirection.y -= gravity;

controller.Move(moveDirection * deltaTime);

CheckXP();

// Clamps overshoot to exactly 0, e.g. 15 minus 50 gives -35, set to 0, so the death check below
// matches.
if (healthbase <= healthmin)
{
  healthbase = 0;
}

if (healthbase == 0)
{
    GetComponent<Animation>().Play("P1Die");
	GetComponent<Animation>()["P1Die"].speed = 1;

}

}







public void CheckXP(){
      if(XPbase >=XPmax)
      {
        XPbase = 0;
        XPmax = XPmax + 100;
		level = level + 1;
		healthmax = healthmax + 10;
		healthbase = healthmax;
      }

}

public void OnGUI() {
	GUI.backgroundColor = Color.red;
	GUI.color = Color.yellow;
	GUI.BeginGroup(new Rect(10, 10, 300, 300));
	GUI.Box(new Rect(20, 115, 100, 25), "Level : " + level);
	GUI.EndGroup();
	}

public void ApplyDammage(int TheDammage)
{ // When this function is called, the player health will reduce
  if (Health <= 0)
    {
      DeathPanel.SetActive(true);
       };
   healthbase -= TheDammage;
   if (healthbase <= 0)
   {
      DeathPanel.SetActive(true);
     };
}
}
