using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Tracks weapon heat on a slider from 0 to 10. PlayerController adds 1 per shot, and
/// OverheatValueMinus cools the bar by 1 every 0.7 s. When the bar reaches 10, Update sets
/// overheated, which blocks firing. OverheatStart then drains the bar by 1 per second over ten
/// steps, clears the lock and stops the particle effect. The two coroutines run for the component's
/// whole life and share the overheated flag.
/// </summary>
public class OverheatManager : MonoBehaviour
{
    public Slider overheatBar;
    public bool overheated;
    private int overheatValue;
    public ParticleSystem overheatEffect;

    // Start is called before the first frame update
    void Start()
    {
        overheatBar.interactable = false;
        overheatBar.value = 0;
        overheatBar.minValue = 0;
        // The slider clamps its value into [minValue, maxValue], so adding heat past 10 leaves it
        // at 10. That is why the exact comparison in Update still fires.
        overheatBar.maxValue = 10;
        StartCoroutine(OverheatValueMinus());
        StartCoroutine(OverheatStart());
    }

    // Update is called once per frame
    void Update()
    {
        if (overheatBar.value == overheatBar.maxValue)
        {
            overheated = true;
            // overheatValue counts the remaining one-second drain steps. It is set back to 10
            // every frame the bar sits at its maximum, so the first drain step starts the real
            // countdown.
            overheatValue = 10;

            if (overheatEffect != null && !overheatEffect.isPlaying)
            {
                overheatEffect.Play();
            }
        }
    }

    public void OverheatPlus(int value)
    {
        overheatBar.value = overheatBar.value + value;
    }

    IEnumerator OverheatStart()
    {
        while(true)
        {
            if(overheated == true && overheatValue != 0)
            {
                // Worked trace: from 10, each second lowers bar and counter together (9/9, 8/8 and
                // so on). After ten seconds both are 0 and the lock lifts.
                yield return new WaitForSeconds(1f);
                overheatBar.value = overheatBar.value - 1;
                overheatValue = overheatValue - 1;

                if(overheatValue == 0)
                {
                    overheated = false;
                    if(overheatEffect != null)
                    {
                        if(overheatEffect.isPlaying)
                        {
                            overheatEffect.Stop();
                        }
                    }
                }
            }
            else
            {
                yield return null;
            }
        }
    }

    IEnumerator OverheatValueMinus()
    {
        while(true)
        {
            // Normal cooling waits while overheated, and skips a step whose wait the lock began
            // in, so only one coroutine drains the bar at a time.
            if(overheated == false && overheatBar.value != 0)
            {
                yield return new WaitForSeconds(0.7f);
                // The flag is checked again after the wait, because the lock may have started
                // during it.
                if(overheated == false)
                {
                    overheatBar.value = overheatBar.value -1;
                }
            }
            else
            {
                yield return null;
            }
        }
    }
}
