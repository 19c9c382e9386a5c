/*
 * Turns keyboard or gamepad input into movement, aiming, jumping, rifle fire and EMP throws for
 * the player body. Update only samples input while Time.timeScale is exactly 1, so the pause
 * screen's slowed time shuts controls off. Input lands in the direction, jump and fire fields.
 * FixedUpdate then applies them: it refreshes the grounded flag before firing and jumping read it.
 * Ammo, EMP count, agility and fire rate come from the Player and Save components.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

    public GameObject ammo;
    public GameObject emp;
    public SpriteRenderer[] items;

    private Player player;
    private Save save;
    private Animator anim;
    private Animator gunAnim;
    public bool jump;
    public bool stationary;
    private bool isFire;
    private bool grounded;
    private bool empThrown;
    /// <summary>
    /// Starts at 1 so a trigger held from the first frame fires on the first physics step.
    /// </summary>
    private float fireTimer = 1;
    public float jumpForce;
    /// <summary>
    /// Unsigned horizontal scale from Start; facing is set by negating it.
    /// </summary>
    public float scale;
    public Vector2 direction;
    private Transform firePoint;
    private Transform groundCheck;
    public LayerMask ground;
    private Rigidbody2D rb;


    private void Start () {
        player = GetComponent<Player>();
        save = FindObjectOfType<Save>();
        anim = GetComponent<Animator>();
        gunAnim = transform.Find("Gun").GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        firePoint = transform.Find("FirePoint");
        groundCheck = transform.Find("GroundCheck");
        scale = transform.localScale.x;
    }

	void Update () {

        if (Time.timeScale == 1) {

            // Only Gamepad and Keyboard read input here; any other controller type leaves the
            // fields to be set from outside.
            if (save.controllers.contType == ControllerType.Gamepad) {
                GamePad();
            }
            else if (save.controllers.contType == ControllerType.Keyboard) {
                WASD();
            }
        }
	}
    private void FixedUpdate() {
        Grounded();
        Firing();
        Run();
        Jump();
    }

    private void Run() {


        // Any vertical aim, including a small analog stick value, stops horizontal motion.
        if (direction.y == 0 && !stationary) {
            bool isRun = direction.x != 0;
            anim.SetBool("Run", isRun);
            // Horizontal speed is direction.x times agility, for example 1 × 5 = 5 units per
            // second; vertical velocity is kept so gravity and jumps are unaffected.
            rb.velocity = new Vector2(direction.x * player.stats.current.agility, rb.velocity.y);

            if (isRun) {
                if (direction.x > 0) {
                    transform.localScale = new Vector2(scale, transform.localScale.y);
                }
                else if (direction.x < 0) {
                    transform.localScale = new Vector2(-scale, transform.localScale.y);
                }
            }
        }
        else {
            rb.velocity = new Vector2(0, rb.velocity.y);
        }
    }

    private void Jump() {

        // The jump flag is not cleared here, so holding jump relaunches on every step that finds
        // ground.
        if (grounded && jump && !stationary) {
            GetComponent<AudioSource>().Play();
            // Filling the timer makes the next Firing step shoot at once.
            fireTimer = 1;
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
        }
    }
    public void Fire(bool active) {

        if (!stationary) {

            // Aiming down while standing turns the fire button into an EMP throw instead of rifle
            // fire.
            if (direction.y < 0 && grounded) {

                // empThrown latches until the button is released, so one press spends at most one
                // EMP.
                if (active && !empThrown) {
                    if (save.upgrades.emps > 0) {
                        save.upgrades.emps--;
                        Instantiate(emp, transform.position, transform.rotation);
                        save.SaveData();
                        isFire = false;
                        empThrown = true;
                    }
                }
                else if (!active) {
                    empThrown = false;
                }
            }
            else {
                isFire = active;
            }

            anim.SetBool("Shot", empThrown);
            anim.SetBool("Fire", isFire);
        }
    }

    private void Firing() {

        // Inside FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 step and fireRate 2
        // the timer gains 0.04 each step, so a shot fires every 25 steps (0.5 s).
        if (isFire && player.ammo.value > 0) {

            // Only an exact -1 is treated as aiming down, so a partial analog down aim still
            // fires.
            if (direction.y != -1 || !grounded) {

                fireTimer += Time.deltaTime * player.stats.current.fireRate;
                // The shot animation covers the last tenth of each cycle, before the timer resets.
                bool shot = fireTimer >= 0.9f;
                anim.SetBool("Shot", shot);
                gunAnim.SetBool("Shot", shot);

                if (fireTimer >= 1) {
                    player.ammo.value--;
                    Instantiate(ammo, firePoint.position, firePoint.rotation);
                    fireTimer = 0;
                }
            }
        }
        gunAnim.gameObject.SetActive(isFire && direction.y == 0);
    }
    private void Grounded() {

        // Ground counts as touched when any collider on the ground layers lies within 0.2 units of
        // the GroundCheck point.
        grounded = Physics2D.OverlapCircle(groundCheck.position, 0.2f, ground);
        anim.SetFloat("VSpeed", rb.velocity.y);
        anim.SetBool("Ground", grounded);
        // Keeps the tools child facing the same way as the body.
        transform.Find("Gadget/Tools").localScale = transform.localScale;
    }

    public void Point (float dir) {

        if (!stationary) {
            direction = new Vector2(direction.x, dir);
            if (direction.x == 0) {
                // The animator value is truncated, so an analog 0.7 becomes 0. In WASD this test
                // sees the previous frame's x, because x is updated after Point.
                anim.SetInteger("Point", (int)dir);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col) {

        if (col.CompareTag("EnemyFire")) {
            StartCoroutine(FindObjectOfType<PlayerCam>().Shake(3f, 3f, true));
        }
        else if (col.CompareTag("Death")) {
           
            player.Death();
        }
    }

    public void WASD() {

        if (Input.GetKey(save.controllers.keyboard.up)) {
            Point(1);
        }
        else if (Input.GetKey(save.controllers.keyboard.down)) {
            Point(-1);
        }
        else {
            Point(0);
        }

        if (Input.GetKey(save.controllers.keyboard.left)) {
            direction = new Vector2(-1, direction.y);
        }
        else if (Input.GetKey(save.controllers.keyboard.right)) {
            direction = new Vector2(1, direction.y);
        }
        else {
            direction = new Vector2(0, direction.y);
        }
        jump = Input.GetKey(save.controllers.keyboard.jump);
        Fire(Input.GetKey(save.controllers.keyboard.fire));
    }
    
    public void GamePad() {
        jump = Input.GetKey(save.controllers.gamepad.jump);
        Fire(Input.GetKey(save.controllers.gamepad.fire));
        // Axis values are analog. Run and the sprite flip treat any nonzero value as movement.
        direction = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        Point(Input.GetAxis("Vertical"));
    }
}
