using UnityEngine;

public class MonkeyController : MonoBehaviour
{

    private GameController gc;
    /// <summary>
    /// Unused; the lanes come from spurpos.
    /// </summary>
    private float XRight = -345.45f;
    private float XLeft = -348.53f;

    private float speed = 15f;
    private float x;
    /// <summary>
    /// spur is 1-based (1 to 3), and it indexes spurpos and spurposcam as spur-1.
    /// </summary>
    public int spur = 2; //the row (2 equals middle)
	private float xcam;
	private float speed_cam=4f;
    private Vector3 rot;
	private bool firsttime = true; //to skip the first update 
    private float[] spurpos; // all positions of the middle of each row
	private float[] spurposcam; //camera positions for each row
    public Animator carAnim ;


    // Use this for initialization
    void Start ()
    {

        gc = GameObject.Find("GameController").GetComponent<GameController>();
        carAnim = GetComponent<Animator>();
        rot = new Vector3(0, 180, 0);
        spurpos = new float[3];
        spurpos[0] = -4.21f;
        spurpos[1] = -0.12f;
        spurpos[2] = 3.84f;

		spurposcam = new float[3];
		spurposcam[0] = -1.2f;
		spurposcam[1] = -0.1f;
		spurposcam[2] = 1.4f;
	}

    // Update is called once per frame
    void Update ()
    {

        // No lane change or movement happens while paused, in settings or after game over.
        if(!GameController.PAUSE && !GameController.GAMEOVER && !GameController.CONFIG)
        {
            //test if it is the beginning of the game (first update)
            if (!firsttime)
            {

		        if (Input.touchCount > 0)
                {
			         if (Input.GetTouch (0).phase == TouchPhase.Began) 
					    {
                        if (Input.GetTouch(0).position.y < Screen.height*0.8f)
                        { //touch ist nur bis 80% der höhe gültig
                            // The left half of the screen moves one lane left and the right half
                            // one lane right; both are clamped to lanes 1 to 3.
                            if (Input.GetTouch(0).position.x < (Screen.width * 0.5f))
                            {
                                if (spur > 1)
                                {
                                    spur--;
                                    carAnim.SetTrigger("Left");
                                }
                                if (spur < 1)
                                {
                                    spur = 1;
                                }
                            }
                            else
                            {
                                if (spur < 3)
                                {
                                    spur++;
                                    carAnim.SetTrigger("Right");
                                }
                                if (spur > 3)
                                {
                                    spur = 3;
                                }
                            }
                        }
                    }

				}

				// The speed grows with the distance to the lane centre, 10 per unit; for example 4
				// units away gives 40, with a minimum of 10.
				speed = Mathf.Abs (transform.position.x - spurpos [spur - 1])*10;
				if(speed < 10)
				{
					speed = 10f;
				}
				x = IncrementTowards (transform.position.x, spurpos [spur - 1], speed);
				transform.position = new Vector3 (x, transform.position.y, transform.position.z);

				// The camera follows at a fixed 4 units per second toward the matching camera
				// offset.
				xcam = IncrementTowards(Camera.main.transform.position.x,spurposcam[spur-1],speed_cam);
				Camera.main.transform.position = new Vector3(xcam, Camera.main.transform.position.y, Camera.main.transform.position.z);
			}else{
                //after the first update cycle the game start state is over 
                firsttime = false;
            }

    	}
    }



    void OnTriggerEnter(Collider other){
		Animator clownHead;
		switch(other.tag)
		{
		// Clowns are the targets that score; any other tag is an obstacle and ends the run.
		case "Clown":
                
                GameController.Points++;
                gc.txtPoints.text = "" + GameController.Points;
				clownHead = other.GetComponent<Animator>();
				clownHead.ResetTrigger("StandUp");
				clownHead.SetTrigger("Death");
                gc.SM.PlaySound(3);
                break;
            default:
                // Only the first obstacle contact ends the run; further triggers of the same crash, or
                // after game over, count no extra deaths or coins.
                if(GameController.GAMEOVER)
                {
                    break;
                }
                gc.showGameOverScreen();
                gc.SM.StopPlay();
                gc.SM.PlaySound(2);
                carAnim.ResetTrigger("TurnOn");
                carAnim.SetTrigger("Stop");
                break;
            
        }
    }
    float IncrementTowards(float n, float target, float speed) {
        //saves method to make things stop in the moment the target comes
        if (n == target) {
            return n;  
        }
        else {
            float dir = Mathf.Sign(target - n); // must n be increased or decreased to get closer to target
            n += speed * Time.deltaTime * dir;
            return (dir == Mathf.Sign(target - n)) ? n : target; // if n has now passed target then return target, otherwise return n
        }
    }
}
