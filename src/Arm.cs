/*
 * Drives one arm of the player's animator and aim rig from touch input. TouchPoint starts tracking
 * and slows that side of the player. DragPoint moves the aim target, and after more than 10 frames
 * it picks a single attack from the swipe direction or the held weapon type. LiftPoint ends the
 * gesture, resting the arm or firing a gun. Update and LateUpdate share hand._active, stillTime
 * and lerpPosition: they ease the aim bone toward lerpPosition, drain stamina through the
 * PlayPanel, and rest the arm after a gun's two-second hold.
 */
using UnityEngine;

public class Arm : MonoBehaviour {

    public bool rightArm;
    /// <summary>
    /// Euler offset applied after LookAt in LateUpdate, so the bone's own forward axis lines up
    /// with the aim direction.
    /// </summary>
    public Vector3 rotateArmAdjust = new Vector3(-90, 180, 0);
    public Vector3 rotWeaponAdjust = new Vector3(0, 0, 0);

    public Transform armAimOverride;
    public Transform armAimRest;
    public Transform armAimTrack;
    /// <summary>
    /// World point the aim tracker eases toward; set by touch and drag, and reset to armAimRest
    /// when the arm rests.
    /// </summary>
    public Vector3 lerpPosition;
    public Hand hand;

    private Player player;

    /// <summary>
    /// Latched by DragPoint so a gesture triggers one move at most; LiftPoint clears it together
    /// with touchFrames.
    /// </summary>
    private bool _moveChosen;
    private int touchFrames;
    public float activeWeight;
    /// <summary>
    /// -1 means idle; zero or more is seconds since a gun was released, and keeps LateUpdate
    /// aiming.
    /// </summary>
    public float stillTime = -1.0f;
    private float baseWeight = 0.05f;
    /// <summary>
    /// Target stamina drain rate per second, raised and lowered in steps of baseWeight.
    /// </summary>
    private float weight = 0.05f;

    /// <summary>
    /// 0 tap, 1 down swipe, 2 inward sideways swipe, 3 up swipe; a long swipe that matches no
    /// direction leaves the previous value.
    /// </summary>
    public int lastUsed = -1;


    void Awake () {
        // RestArm below already uses player.anim, so the Player component must sit on this same
        // GameObject.
        player = gameObject.GetComponent<Player>();
        RestArm();
        lerpPosition = armAimRest.position;
        hand.SetArm(this);
    }

    public void SetWeapon(Weapon inspectingWeapon, BackpackButton b) {
        hand.SetWeapon(inspectingWeapon, b);
    }

    public void AddWeight(int w) {
        weight = weight + (baseWeight * w);
    }
    /// <summary>
    /// Clamps at baseWeight, not zero: weight 0.15 after DropWeight(5) becomes -0.1, then 0.05.
    /// </summary>
    public void DropWeight(int w) {
        weight = weight - (baseWeight * w);
        if (weight< baseWeight) {
            weight = baseWeight;
        }
    }

    public void LiftPoint(Vector3 hitPoint) {

        hand._active = false;

        _moveChosen = false;
        touchFrames = 0;

        if (hand.weaponControl == null) {
            stillTime = 0;
            RestArm();
        }
        else {

            // RestArm sets stillTime back to -1, so in effect only the GUN branch leaves the
            // two-second timer running.
            if (hand.weaponControl.weapon.WeaponType.Equals(WeaponType.UNARMED)) {
                stillTime = 0;
                RestArm();
                
            }
            else if (hand.weaponControl.weapon.WeaponType.Equals(WeaponType.HAMMER)) {
                stillTime = 0;
                RestArm();

            }
            else if (hand.weaponControl.weapon.WeaponType.Equals(WeaponType.SWORD)) {
                stillTime = 0;
                RestArm();
            }
            else if (hand.weaponControl.weapon.WeaponType.Equals(WeaponType.GUN)) {
                stillTime = 0;
                if (rightArm) {
                    player.anim.SetBool("rightfire", true);
                    player.anim.SetBool("rightaim", false);
                }
                else {
                    player.anim.SetBool("leftfire", true);
                    player.anim.SetBool("leftaim", false);
                }
            }
            else if (hand.weaponControl.weapon.WeaponType.Equals(WeaponType.HOLD)) {
                stillTime = 0;
                RestArm();
            }
            else {
                stillTime = 0;
                RestArm();
            }
        }
    }

    public void DragPoint(Vector3 hitPoint, Vector3 last, Vector3 start) {

        hand._active = true;

        lerpPosition = hitPoint;

        // Measured in whatever units the caller passes; the 5.0 threshold below is compared
        // against these units.
        Vector3 diff = last - start;



        touchFrames++;

        

        // The direction checks run in order and later ones overwrite: for the right arm, diff
        // (-8,-8) has normalized (-0.71,-0.71), so it first gives move 1 and then move 2.
        if (!_moveChosen && touchFrames > 10) {
            _moveChosen = true;
            int move = 0;
            if (diff.magnitude >= 5.0f) {
                if (diff.normalized.y <= -0.6f) {
                    move = 1;
                    lastUsed = 1;
                }

                if (diff.normalized.y >= 0.6f) {
                    move = 3;
                    lastUsed = 3;
                }

                if ((diff.normalized.x < -0.6f && rightArm) || (diff.normalized.x > 0.6f && !rightArm)) {
                    move = 2;
                    lastUsed = 2;
                }
            }
            else {
                lastUsed = 0;
                move = 0;
            }

            if (move == 1) {
                if (rightArm) {
                    player.anim.SetBool("righthammer", true);
                }
                else {
                    player.anim.SetBool("lefthammer", true);
                }
            }
            else if (move == 2) {
                if (rightArm) {
                    player.anim.SetBool("rightswing", true);
                }
                else {
                    player.anim.SetBool("leftswing", true);
                }
            }
            else if (move == 3) {
                if (rightArm) {
                    player.anim.SetBool("rightupperswing", true);
                }
                else {
                    player.anim.SetBool("leftupperswing", true);
                }
            }
            else {
                if (hand.weaponControl == null) {
                    if (rightArm) {
                        player.anim.SetBool("rightpush", true);
                    }
                    else {
                        player.anim.SetBool("leftpush", true);
                    }
                }
                else if (hand.weaponControl.weapon.WeaponType.Equals(WeaponType.UNARMED)) {
                    if (rightArm) {
                        player.anim.SetBool("rightpush", true);
                    }
                    else {
                        player.anim.SetBool("leftpush", true);
                    }
                }
                else if (hand.weaponControl.weapon.WeaponType.Equals(WeaponType.HAMMER)) {
                    if (rightArm) {
                        player.anim.SetBool("righthammer", true);
                    }
                    else {
                        player.anim.SetBool("lefthammer", true);
                    }
                }
                else if (hand.weaponControl.weapon.WeaponType.Equals(WeaponType.SWORD)) {
                    if (rightArm) {
                        player.anim.SetBool("rightstab", true);
                    }
                    else {
                        player.anim.SetBool("leftstab", true);
                    }
                }
                else if (hand.weaponControl.weapon.WeaponType.Equals(WeaponType.SWING)) {
                    if (rightArm) {
                        player.anim.SetBool("rightswing", true);
                    }
                    else {
                        player.anim.SetBool("leftswing", true);
                    }
                }
                else if (hand.weaponControl.weapon.WeaponType.Equals(WeaponType.GUN)) {
                    if (rightArm) {
                        player.anim.SetBool("rightaim", true);
                    }
                    else {
                        player.anim.SetBool("leftaim", true);
                    }
                }
                else if (hand.weaponControl.weapon.WeaponType.Equals(WeaponType.HOLD)) {
                    if (hand.weaponControl.weapon.SprintWeapon) {
                        player.SetCharge(true);
                    }
                    if (rightArm) {
                        player.anim.SetBool("rightstab", true);
                    }
                    else {
                        player.anim.SetBool("leftstab", true);
                    }
                }
            }
            
        }
    }

    public void TouchPoint(Vector3 hitPoint) {

        // Only the start of a touch is gated by sprint and suppressed input; drag and lift
        // handlers run regardless.
        if (!(player.sprint)&& !player.game._suppressInputs) {

            hand._active = true;
            player.SetSlow(rightArm, true);

            lerpPosition = hitPoint;
        }
    }

    void LateUpdate() {

        if (hand._active||stillTime>=0) {

            // Vector3.Lerp clamps t to 1, so at frame times above about 18 ms the tracker snaps
            // straight to the target.
            armAimTrack.position = Vector3.Lerp(armAimTrack.position, lerpPosition, Time.deltaTime * 55);
            armAimOverride.LookAt(armAimTrack.position);
            
            armAimOverride.Rotate(rotateArmAdjust);
        }
    }

    void Update() {

        // LiftPoint's GUN branch is the only caller that leaves this at 0; after 2 s the arm rests
        // and the counter returns to -1.
        if (stillTime != -1) {
            stillTime += Time.deltaTime;

            if (stillTime > 2.0f) {
                    lerpPosition = armAimRest.position;
                    RestArm();
                    stillTime = -1;
            }
        }


        if (hand._active) {
            // activeWeight eases toward weight while touching and toward zero after release, so
            // stamina drain tapers off rather than stopping at once.
            activeWeight = Mathf.Lerp(activeWeight, weight, Time.deltaTime * 5);
        }
        else {
            activeWeight = Mathf.Lerp(activeWeight, 0, Time.deltaTime * 5);
        }

        // The cooldown is reset only while the hand is active, so regeneration can resume during
        // the taper.
        player.playPanelControl.SpendStamina(Time.deltaTime * activeWeight, hand._active);





    }

    /// <summary>
    /// Clears every attack flag for this side, but not the fire and aim flags, then releases the
    /// slow and the hand.
    /// </summary>
    public void RestArm() {
        if (rightArm) {
            player.anim.SetBool("rightpush", false);
            player.anim.SetBool("righthammer", false);
            player.anim.SetBool("rightstab", false);
            player.anim.SetBool("rightactive", false);
            player.anim.SetBool("rightswingsword", false);
            player.anim.SetBool("rightswinghold", false);
            player.anim.SetBool("rightupperswing", false);
            player.anim.SetBool("rightswing", false);
        }
        else {
            player.anim.SetBool("leftpush", false);
            player.anim.SetBool("lefthammer", false);
            player.anim.SetBool("leftstab", false);
            player.anim.SetBool("leftactive", false);
            player.anim.SetBool("leftswingsword", false);
            player.anim.SetBool("leftswinghold", false);
            player.anim.SetBool("leftupperswing", false);
            player.anim.SetBool("leftswing", false);
        }
        
        activeWeight = 0;
        stillTime = -1;
        

        player.SetSlow(rightArm, false);

        hand.RestHand();

    }



}
