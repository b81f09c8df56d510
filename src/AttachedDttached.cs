/*
 * Couples a farm tool to the tractor and runs it. Entering a trigger tagged Digger, Plow, Seeder,
 * Water or Harvestor stores a tool number in selected and enables the attach button. Attached then
 * swaps that tool between its attached and dettached objects, moves the UI and changes the
 * tractor's mass. Detaching the plow, seeder or water tool also advances the LevelManager.
 * Activated lowers or raises the attached tool, switches its particles and working collider, and
 * moves the tractor between a slow working drive and a faster travel drive. Both methods read the
 * shared selected and chkDttached fields, so OnTriggerEnter must set selected before either method
 * acts on a tool.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityEngine.AI;


public class AttachedDttached : MonoBehaviour {

    public Button attachedDttached;

    public GameObject diggerAttached;
    public GameObject diggerDttached;

    public GameObject plowAttached;
    public GameObject plowDttached;

    public GameObject seedingAttached;
    public GameObject seedingDttached;

    public GameObject waterAttached;
    public GameObject waterDttached;

    public GameObject PlowParticles;
    public GameObject SeedParticles;
    public GameObject lvl3Particles;
    public GameObject waterParticles;
    public GameObject HarvestParticles;

    public GameObject harvestorAttached;
    public GameObject harvestorDttached;

    public Material waterMat;
    public GameObject wheatHarvestedMat;


    public GameObject fieldComplete;


    public Animator activateAnim;
    public Toggle activator;
    public GameObject activatorHandle;

    /// <summary>
    /// Tool number from the last tool trigger entered: 1 digger, 2 plow, 3 seeder, 4 water, 5
    /// harvestor. Leaving a trigger does not clear it.
    /// </summary>
    public int selected;

    public Transform target;

    /// <summary>
    /// When true, the next Attached call takes the detach path. Every detach branch sets it back to
    /// false.
    /// </summary>
    public bool chkDttached;

    /// <summary>
    /// Set only when the digger or harvestor is detached. The plow, seeder and water tools report
    /// progress through levelmanager.process instead.
    /// </summary>
    public bool isLevelCompleted;

    /// <summary>
    /// One source plays the attach/detach one-shot and, for the water tool, the looping water clip.
    /// </summary>
    public AudioSource source;
    public AudioClip attachdetachSound;
    public AudioClip waterSound;
    public LevelManager levelmanager;
    public MissionAI missionAI;
    public Slider progressbar;




    void Start()
    {
        
    }

   

    /// <summary>
    /// Each tag maps to a fixed tool number. A collider with any other tag leaves both selected and
    /// the button unchanged.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Digger")
        {
            selected = 1;

            attachedDttached.GetComponent<Button>().interactable = true;
        }
        if (other.gameObject.tag == "Plow")
        {
            selected = 2;
            attachedDttached.GetComponent<Button>().interactable = true;
        }


        if (other.gameObject.tag == "Seeder")
        {
            selected = 3;

            attachedDttached.GetComponent<Button>().interactable = true;
        }


        if (other.gameObject.tag == "Water")
        {
            selected = 4;

            attachedDttached.GetComponent<Button>().interactable = true;
        }


        if (other.gameObject.tag == "Harvestor")
        {
            selected = 5;

            attachedDttached.GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Leaving any tool trigger disables the button. Selected keeps its value until another tool
    /// trigger is entered.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Digger" || other.gameObject.tag == "Plow" || other.gameObject.tag == "Seeder" || other.gameObject.tag == "Water" || other.gameObject.tag == "Harvestor")
        {
            attachedDttached.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Detaches or attaches the selected tool depending on chkDttached. The button is disabled
    /// first and stays off until OnTriggerEnter enables it again.
    /// </summary>
    public void Attached()
    {
        attachedDttached.GetComponent<Button>().interactable = false;

        // Detaching slides the button to x 110, moves the activator out to -110 and sets the
        // tractor body's mass to 1350. Attaching does the reverse and raises the mass to 2350.
        // Detaching also plays the same clip at pitch 0.5 instead of 1.
        if (chkDttached) // btn off Condition  
        {
            attachedDttached.GetComponent<RectTransform>().DOAnchorPosX(110,0.25f);
            activator.GetComponent<RectTransform>().DOAnchorPosX(-110, 0.5f);
            transform.parent.GetComponent<Rigidbody>().mass = 1350;
            source.pitch = 0.5f;
            source.PlayOneShot(attachdetachSound);


        }

      else
        {
            attachedDttached.GetComponent<RectTransform>().DOAnchorPosX(-110, 0.25f);
            activator.GetComponent<RectTransform>().DOAnchorPosX(110, 0.5f);
            transform.parent.GetComponent<Rigidbody>().mass = 2350;
            source.pitch = 1f;
            source.PlayOneShot(attachdetachSound);
        }

        // Runs after the shared UI, mass and sound changes and uses the number stored by
        // OnTriggerEnter. An unmatched value, such as the default 0, changes nothing here.
        switch (selected)
        {



            case 1:
            {
                    // The digger detaches at once and marks the level completed instead of
                    // advancing levelmanager.process.
                    if (chkDttached) // btn off Condition  
                {
                    diggerAttached.SetActive(false);

                    diggerDttached.SetActive(true);
                    chkDttached = false;
                        isLevelCompleted = true;

                    }

                    else
                {
                        // Attaching shows the activator toggle, which drives Activated for this
                        // tool.
                        activator.gameObject.SetActive(true);
                        diggerAttached.SetActive(true);
                       
                                 
            
                            diggerDttached.SetActive(false);

                   

                }

                break;
            }

            case 2:
                {

                    if (chkDttached) // btn off Condition  
                    {
                        // The tool tilts to 30 degrees over half a second before it is swapped for
                        // its dettached object. chkDttached is cleared only in this callback, so
                        // it stays true until the tween completes.
                        plowAttached.transform.DOLocalRotate(new Vector3(30, 180, 0), 0.5f).OnComplete(() =>
                        {
                            plowAttached.SetActive(false);

                            plowDttached.SetActive(true);
                            chkDttached = false;
                            levelmanager.gamemanager.droparea.SetActive(false);
                            // The drop area is hidden and process is incremented before start is
                            // called, so start sees the new process value.
                            levelmanager.process++;
                            levelmanager.start();
                        });

                    }

                    else
                    {
                        activator.gameObject.SetActive(true);
                        plowAttached.SetActive(true);

                        plowDttached.SetActive(false);
                        // Switches off the first-child collider on the dettached copy. This
                        // mirrors the first-child collider that Activated toggles on the attached
                        // copy.
                        plowDttached.transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;


                        // The zero-duration tween sets the tool to the 30-degree pose, then a
                        // one-second tween turns it to -30. Activated's off branch returns to that
                        // same -30 pose.
                        plowAttached.transform.DOLocalRotate(new Vector3(30, 180, 0), 0);
                        plowAttached.transform.DOLocalRotate(new Vector3(-30, 180, 0), 1);
                        // Points the camera's LookatTarget and the green arrow at the current
                        // level object, chosen by levelmanager.village and levelmanager.curLevel.
                        target.gameObject.GetComponent<LookatTarget>().SetTarget(levelmanager.level[levelmanager.village].Levels[levelmanager.curLevel].transform);

						levelmanager.GreenArrow.transform.position = levelmanager.level[levelmanager.village].Levels[levelmanager.curLevel].transform.position;

					}

					break;
                }


            case 3:
                {

                    if (chkDttached) // btn off Condition  
                    {
                        seedingAttached.transform.DOLocalRotate(new Vector3(30, 180, 0), 0.5f).OnComplete(() =>
                        {
                            seedingAttached.SetActive(false);

                            seedingDttached.SetActive(true);
                            chkDttached = false;
                            levelmanager.gamemanager.droparea.SetActive(false);
                            levelmanager.process++;
                            levelmanager.start();

                        });

                        
                    }

                    else
                    {
                        activator.gameObject.SetActive(true);
                        seedingAttached.SetActive(true);

                        seedingDttached.SetActive(false);
                        seedingDttached.transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;

                        seedingAttached.transform.DOLocalRotate(new Vector3(30, 180, 0), 0);
                        seedingAttached.transform.DOLocalRotate(new Vector3(-30, 180, 0), 1);
                        target.gameObject.GetComponent<LookatTarget>().SetTarget(levelmanager.level[levelmanager.village].Levels[levelmanager.curLevel].transform);
						levelmanager.GreenArrow.transform.position = levelmanager.level[levelmanager.village].Levels[levelmanager.curLevel].transform.position;

					}

					break;
                }

            case 4:
                {

                    if (chkDttached) // btn off Condition  
                    {
                        waterAttached.transform.DOLocalRotate(new Vector3(30, 180, 0), 0.5f).OnComplete(() =>
                        {
                            waterAttached.SetActive(false);

                            waterDttached.SetActive(true);
                            chkDttached = false;
                            levelmanager.gamemanager.droparea.SetActive(false);
                            levelmanager.process++;
                            // Unlike the plow and seeder, the water step calls CarChange after
                            // advancing process instead of start.
                            levelmanager.CarChange();

                        });

                    
                    }

                    else
                    {
                        activator.gameObject.SetActive(true);
                        waterAttached.SetActive(true);

                        waterDttached.SetActive(false);
                        waterDttached.transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;

                        waterAttached.transform.DOLocalRotate(new Vector3(30, 180, 0), 0);
                        waterAttached.transform.DOLocalRotate(new Vector3(-30, 180, 0), 1);
                        target.gameObject.GetComponent<LookatTarget>().SetTarget(levelmanager.level[levelmanager.village].Levels[levelmanager.curLevel].transform);
						levelmanager.GreenArrow.transform.position = levelmanager.level[levelmanager.village].Levels[levelmanager.curLevel].transform.position;

					}

					break;
                }

            case 5:
                {

                    if (chkDttached) // btn off Condition  
                    {
                        // The harvestor, like the digger, detaches at once and sets
                        // isLevelCompleted.
                        harvestorAttached.SetActive(false);

                        harvestorDttached.SetActive(true);
                        chkDttached = false;
                        isLevelCompleted = true;
                    }

                    else
                    {
                        activator.gameObject.SetActive(true);
                        harvestorAttached.SetActive(true);
                        harvestorDttached.SetActive(false);

                    }

                    break;
                }


        }
    }


    /// <summary>
    /// Uses activator.isOn to set the tractor's working or travel drive, then runs the action for
    /// the tool in selected.
    /// </summary>
    public void Activated()
    {
        if (activator.isOn)
        {
            // Switching on slides the handle to -100 and the progress bar to -70, halves the
            // current velocity at once, and lowers maxspeed and engineTorque to 12.5 and 1500.
            // Switching off restores 20 and 3000.
            activatorHandle.GetComponent<RectTransform>().DOAnchorPosY(-100, 0.5f);
            progressbar.GetComponent<RectTransform>().DOAnchorPosY(-70, 0.5f);
            transform.parent.GetComponent<Rigidbody>().velocity /= 2;
            transform.parent.GetComponent<RCC_CarControllerV3>().maxspeed = 12.5f;
            transform.parent.GetComponent<RCC_CarControllerV3>().engineTorque = 1500f;

        }

        if (activator.isOn == false)
        {

            activatorHandle.GetComponent<RectTransform>().DOAnchorPosY(100, 0.5f);



            transform.parent.GetComponent<RCC_CarControllerV3>().maxspeed = 20f;
            transform.parent.GetComponent<RCC_CarControllerV3>().engineTorque = 3000f;
        }

        switch (selected)
        {

            case 1:
                {

                    if (activator.isOn)
                    {
                        activatorHandle.GetComponent<RectTransform>().DOAnchorPosY(-100, 0.5f);
                    }


                    if (activator.isOn == false)
                    {

                        activatorHandle.GetComponent<RectTransform>().DOAnchorPosY(100, 0.5f);
                    }

                    break;
                }


            case 2:
                {

                    if (activator.isOn)
                    {
                        // DOKill stops any rotation still running from Attached or an earlier
                        // toggle, so the new tween does not compete with it.
                        plowAttached.transform.DOKill();

                        // Particles and the attached tool's first-child collider turn on only
                        // after the one-second turn to 30 degrees completes. Switching off
                        // disables them at once while the tool turns back.
                        plowAttached.transform.DOLocalRotate(new Vector3(30, 180, 0), 1).OnComplete(() =>
                        {
                          

                            PlowParticles.SetActive(true);
                            plowAttached.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
                        });
                    }


                    if (activator.isOn == false)
                    {
                        plowAttached.transform.DOKill();

                        plowAttached.transform.DOLocalRotate(new Vector3(-30, 180, 0), 1);
                        PlowParticles.SetActive(false);
                        plowAttached.transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
                    }

                    break;
                }


            case 3:
                {

                    if (activator.isOn)
                    {
                        seedingAttached.transform.DOKill();

                        seedingAttached.transform.DOLocalRotate(new Vector3(30, 180, 0), 1).OnComplete(() =>
                        {
                            SeedParticles.SetActive(true);
                            seedingAttached.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;

                        });
                    }


                    if (activator.isOn == false)
                    {
                        seedingAttached.transform.DOKill();

                        seedingAttached.transform.DOLocalRotate(new Vector3(-30, 180, 0), 1);
                        SeedParticles.SetActive(false);
                        seedingAttached.transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
                    }

                    break;
                }


            case 4:
                {

                    if (activator.isOn)
                    {
                        waterAttached.transform.DOKill();

                        // The water tool turns only to -15 degrees, not the 30 used by the plow
                        // and seeder. Its looping sound starts at once rather than after the
                        // tween.
                        waterAttached.transform.DOLocalRotate(new Vector3(-15, 180, 0), 1).OnComplete(() =>
                        {
                            waterParticles.SetActive(true);
                            waterAttached.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;

                        });
						source.clip = waterSound;
						source.loop = true;
						source.Play();
					}


                    if (activator.isOn == false)
                    {
                        waterAttached.transform.DOKill();

                        waterAttached.transform.DOLocalRotate(new Vector3(-30, 180, 0), 1);
                        waterParticles.SetActive(false);
                        waterAttached.transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
						// Stopping the source and clearing the clip and loop flag ends the water
						// loop, leaving the shared source to play only the attach/detach
						// one-shots.
						source.Stop();
						source.clip = null;
						source.loop = false;
					}

                    break;
                }

            case 5:
                {

                    if (activator.isOn)
                    {
                        


                    }


                    if (activator.isOn == false)
                    {
                        


                    }

                    break;
                }

        }

    }



}
