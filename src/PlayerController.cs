/*
 * Runs one ball's aim, shot, score and clock. Each physics step it reads the force and angle
 * sliders while the shoot panel is open, draws the aiming line toward EndPoint and updates the
 * score and time text. The panel reopens when the ball stops. Shoot applies an impulse toward
 * EndPoint and closes the panel. TargetCounter raises CollidedBalls, and at three the game ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// TargetCounter adds one here for each target on its first scoring hit, and a value of 3 or
    /// more ends the game.
    /// </summary>
    public int CollidedBalls;

    public Text TimeSpent, BallAmount, Degree, EndTime;

    public LineRenderer LR;
    public Transform StartPoint, EndPoint;

    public float ShootForce, Angle;
    public Slider ForceSlider, AngleSlider;

    public GameObject ShootPanel, CongratulationsPanel, ScorePanel;

    public float minValue;
    public float maxValue;

    private bool ShootingTime, gameEnd;
    

    private Vector3 Direction;

    private string fulltime;
    private float minutes, seconds;

    private void Start()
    {
        LR.gameObject.transform.position = transform.position;
    }

    private void FixedUpdate()
    {
        ShootCal();
        ShootLine();

        if (!gameEnd)
            ScoreAndTime();

        // The speed is compared with exactly zero, so the panel reopens only once the body has
        // fully stopped.
        ShootingTime = GetComponent<Rigidbody>().velocity.magnitude == 0;
        if (ShootingTime == true && CollidedBalls < 3)
            ShootPanel.SetActive(true);
        else if (CollidedBalls >= 3)
        {
            // Setting gameEnd stops the ScoreAndTime calls, so TimeSpent is frozen before EndTime
            // copies it.
            gameEnd = true;
            ShootPanel.SetActive(false);
            ScorePanel.SetActive(false);
            LR.gameObject.SetActive(false);
            EndTime.text = TimeSpent.text;
            CongratulationsPanel.SetActive(true);
        }

        
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
            Restart();
    }
    void ShootLine()
    {
        // This runs after ShootCal, so it sets StartPoint back to a height of 0.1 for the line's
        // first point.
        StartPoint.position = new Vector3(transform.position.x, 0.1f, transform.position.z);
        EndPoint.position = new Vector3(EndPoint.position.x, 0.1f, EndPoint.position.z);
        LR.SetPosition(0, StartPoint.position);
        LR.SetPosition(1, EndPoint.position);
    }
    void ScoreAndTime()
    {
        if (CollidedBalls == 0)
            BallAmount.text = CollidedBalls.ToString();
        else if(CollidedBalls == 1)
            BallAmount.text = CollidedBalls.ToString() + " Point";
        else
        BallAmount.text = CollidedBalls.ToString() + " Points";

        Degree.text = Mathf.Round(Angle).ToString() + "°";

        // The time comes from the physics step, and it rolls over above 60: for example, 60.02
        // becomes 0.02 and minutes goes up by one.
        seconds += Time.deltaTime;
        if (seconds > 60)
        {
            seconds -= 60;
            minutes++;
        }

        // Each part below 10 gets a leading zero, so 3 minutes and 7.4 seconds show as "03:07".
        if (minutes <= 9 && Mathf.Round(seconds) <= 9)
        {
            fulltime = "0" + minutes + ":0" + Mathf.Round(seconds);
        }
        else if (Mathf.Round(seconds) <= 9)
        {
            fulltime = minutes + ":0" + Mathf.Round(seconds);
        }
        else if (minutes <= 9)
        {
            fulltime = "0" + minutes + ":" + Mathf.Round(seconds);
        }
        else
        {
            fulltime = minutes + ":" + Mathf.Round(seconds);
        }
        TimeSpent.text = fulltime;
    }
    public void ShootCal()
    {
        StartPoint.position = transform.position;

        if (ShootPanel.activeSelf)
        {
         
            ShootForce = ForceSlider.value;
            Angle = AngleSlider.value;

            // The 45 offset makes a slider value of 45 face yaw 0. For example, a value of 90
            // turns StartPoint to 45 degrees.
            StartPoint.eulerAngles = new Vector3(0f, Angle - 45, 0);
            LR.gameObject.SetActive(true);
        }
        else
        {
            LR.gameObject.SetActive(false);
        }

        
    }
    public void Shoot()
    {
        // This equals EndPoint minus the ball position. Its x and z parts are multiplied by
        // ShootForce and y is dropped, so the impulse grows with the distance to EndPoint.
        Direction = -(transform.position - EndPoint.position);
        GetComponent<Rigidbody>().AddForce(new Vector3(Direction.x * ShootForce, 0, Direction.z * ShootForce), ForceMode.Impulse);

        // The sliders go back to zero so the next aim starts from no force and no angle.
        ForceSlider.value = 0;
        AngleSlider.value = 0;
        ShootPanel.SetActive(false);
    }
    public void Restart()
    {
        TimeSpent.text = 0.ToString();
        minutes = 0;
        seconds = 0 ;
        // Reloading build scene 0 recreates the scene's objects, which resets their fields.
        SceneManager.LoadScene(0);
    }

}
