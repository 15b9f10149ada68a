/*
 * Keeps a stamina bar in the range 0 to 1 and a separate deficit bar that fills once stamina is
 * exhausted. Sprinting and Arm.Update spend through SpendStamina, which sets a one-second cooldown
 * before regeneration. Once the cooldown runs out, the deficit drains first, at 1 per second, and
 * only then does stamina refill, at 0.25 per second. A deficit above 1 trips the player and ends
 * the sprint. Both bars are drawn by scaling their indicators on y.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayPanel : MonoBehaviour {

    public Button sprintButton;
    public Button buttonBackpack;
    public Button fannyPackButton;

    private float staminaNegativePower;
    public RectTransform staminaIndicator;
    public RectTransform staminaNegativeIndicator;

    public Player player;

    public bool _sprinting;
    private float staminaPower = 1.0f;
    private float staminaCooldown;


    public void ResetCooldown() {
        staminaCooldown = 0.0f;
    }

    public void SetShowButton(bool b) {

        if (!b) {
            SetRun(false);
        }

        buttonBackpack.interactable = b;
        
        sprintButton.interactable = b;
        
    }




    /// <summary>
    /// Latches so the tired sound plays once each time the deficit becomes positive.
    /// </summary>
    private bool _negative;
    void Update() {
        if (!player._inspecting) {
            if (!player.game._pause) {



                if (staminaNegativePower <= 0.0f) {
                    _negative = false;
                }
                else if (!_negative) {
                    player.playerSoundManager.Play("tired");
                    _negative = true;
                }




                if (_sprinting) {
                    // Halved inside SpendStamina, so a sprint costs 0.075 per second; with stamina
                    // at zero the deficit grows 0.15 per second and trips after about 6.7 s.
                    SpendStamina(Time.deltaTime * 0.15f, true);
                }
                else {
                    if (staminaCooldown > 0.0f) {
                        staminaCooldown -= Time.deltaTime;
                    }
                    if (staminaPower < 1.0f || staminaNegativePower > 0) {
                        if (staminaCooldown <= 0.0f) {
                            staminaNegativePower -= Time.deltaTime * 1.0f;
                            if (staminaNegativePower < 0) {
                                staminaNegativePower = 0;
                                staminaPower += Time.deltaTime * 0.25f;
                                if (staminaPower > 1.0f) {
                                    staminaPower = 1.0f;
                                }
                            }
                        }
                    }
                }
                staminaIndicator.localScale = new Vector3(1, staminaPower, 1);
                staminaNegativeIndicator.localScale = new Vector3(1, staminaNegativePower, 1);
            }
        }
    }

    public float GetStamina() { return staminaPower; }
    public void SetStamina(float s) {
        staminaCooldown = 1.0f;
        staminaPower = s;
        staminaNegativePower = 0.0f;
    }
    public void SpendStamina(float spend, bool resetCooldown) {

        spend *= 0.5f;

        if (resetCooldown) {
            staminaCooldown = 1.0f;
        }

        staminaPower -= spend;

        if (staminaPower <= 0) {
            staminaPower = 0.0f;
            // Adds back the full unhalved amount, so the deficit fills twice as fast as stamina
            // drained.
            staminaNegativePower += spend * 2.00f;
            if (staminaNegativePower > 1) {
                // Drops to 0.8 rather than zero, so the deficit still has to drain before any
                // stamina returns.
                staminaNegativePower = 0.8f;
                player.Trip(3);
                SetRun(false);
                
            }

        }
    }

    public void SetRun(bool set) {
        player.SetSprint(set);
        _sprinting = set;
        if (!set) {
            staminaCooldown = 1.0f;
        }
    }
	
	public void JumpAttempt() {
		player.JumpAttempt ();
	}
}
