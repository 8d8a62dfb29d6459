/*
 * Handles target tracking changes for a monster card. Start registers this component with the
 * TrackableBehaviour on the same object, and OnDestroy unregisters it. When the target is detected
 * or tracked, the monster is shown and the child renderers, colliders and canvases are enabled.
 * The first sighting of each monster name is stored in PlayerPrefs; on it the intro sound plays,
 * either an opening animation or an alternative object appears, and the Get object is shown
 * briefly. Every other status hides the monster.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vuforia;

public class MonsterAR : MonoBehaviour, ITrackableEventHandler
{
    public GameObject MonsterObj;
    public Animator Monster_Animator;
    public GameObject OpenObj;
    public AudioSource SFX;
    public AudioClip Audio;
    public GameObject Get;
	
    protected TrackableBehaviour mTrackableBehaviour;
    /// <summary>
    /// These hold the most recent transition passed to OnTrackableStateChanged.
    /// </summary>
    protected TrackableBehaviour.Status m_PreviousStatus;
    protected TrackableBehaviour.Status m_NewStatus;

    protected virtual void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // With no TrackableBehaviour on this object, no handler is registered and
        // OnTrackableStateChanged is never called from here.
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    protected virtual void OnDestroy()
    {
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.UnregisterTrackableEventHandler(this);
        }
    }

    public void OnTrackableStateChanged(
        TrackableBehaviour.Status previousStatus,
        TrackableBehaviour.Status newStatus)
    {
        m_PreviousStatus = previousStatus;
        m_NewStatus = newStatus;

        // Only DETECTED and TRACKED count as found; both remaining branches call OnTrackingLost,
        // so any other status hides the monster.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
            OnTrackingFound();
        }
        else if (previousStatus == TrackableBehaviour.Status.TRACKED &&
                 newStatus == TrackableBehaviour.Status.NO_POSE)
        {
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
            OnTrackingLost();
        }
        else
        {
            OnTrackingLost();
        }
    }

    protected virtual void OnTrackingFound()
    {
        // The key is the monster object's name with default 0, so 0 means not yet collected. For
        // example, the first detection of a monster named X stores X=1, and later detections only
        // activate MonsterObj.
        if(PlayerPrefs.GetInt(MonsterObj.name,0)==0)
        {
            // For this one name, the first sighting activates OpenObj instead of MonsterObj and
            // plays no animation.
            if(MonsterObj.name== "自拍鬼")
            {
                OpenObj.SetActive(true);
                PlayerPrefs.SetInt(MonsterObj.name,1);
                SFX.PlayOneShot(Audio);
            }
            else
            {
                MonsterObj.SetActive(true);
                // Layer 0 and normalized time 0 restart the "Open" state from its first frame.
                Monster_Animator.Play("Open",0,0);
                PlayerPrefs.SetInt(MonsterObj.name,1);
                SFX.PlayOneShot(Audio);
            }
            StartCoroutine(GetMonster());
        }
        else
        {
            MonsterObj.SetActive(true);
        }
        
        
        // Passing true includes inactive children, so their components are enabled too.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
        Canvas[] canvasComponents = GetComponentsInChildren<Canvas>(true);

        foreach (Renderer component in rendererComponents)
        {
            component.enabled = true;
        }

        foreach (Collider component in colliderComponents)
        {
            component.enabled = true;
        }

        foreach (Canvas component in canvasComponents)
        {
            component.enabled = true;
        }
    }

    /// <summary>
    /// Only MonsterObj is deactivated; the renderers, colliders and canvases enabled on found stay
    /// enabled.
    /// </summary>
    protected virtual void OnTrackingLost()
    {
        MonsterObj.SetActive(false);

    }
    
    /// <summary>
    /// Shows Get for two seconds of scaled time, then hides it again.
    /// </summary>
    IEnumerator GetMonster()
    {
        Get.SetActive(true);
        yield return new WaitForSeconds(2);
        Get.SetActive(false);
    }
}
