/*
 * Turns touch input into hover and press calls on the tile objects seen by the hands camera. Start
 * subscribes to the screen-type and clear-game events and turns the camera on after a delay. The
 * screen-type handler moves the camera and sets its zoom for the reported aspect ratio. Each
 * frame, Update compares the touch count with the previous frame's to detect a touch starting,
 * ending or moving. It then calls G_OnMouseEnter, G_OnMouseExit or G_OnMouseDown on the Majiang
 * component of the touched collider.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class HandPaiClick : MonoBehaviour {
    /// <summary>
    /// Touch count and hit collider from the previous frame; Update compares against these to
    /// detect transitions.
    /// </summary>
    int lastTouchCount;
    int currTouchCount;
    Collider lastMajiang;
    Collider currMajiang;
    public  Camera handsCamera;
    void Start() {
        UIPad.initScreenEvents += UIPad_initScreenEvents;
        MessageLogic.event_ClearGame += MessageLogic_event_ClearGame;
        StartCoroutine(laterOpenCamera());
    }

    IEnumerator laterOpenCamera() {
        // Unity treats a yielded plain value as a one-frame wait, so the camera is enabled on a
        // later frame than Start.
        yield return 3;
        handsCamera.enabled = true;
    }
    void MessageLogic_event_ClearGame() {
        // Unsubscribes both handlers added in Start, so the static events no longer reach this
        // component.
        UIPad.initScreenEvents -= UIPad_initScreenEvents;
        MessageLogic.event_ClearGame -= MessageLogic_event_ClearGame;
    }

    void UIPad_initScreenEvents(ScreenType stype) {
        switch (stype) {
            case ScreenType.Maybe_16x9:
            handsCamera.transform.localPosition = new Vector3(0, 2.557f, -12.89848f);
                handsCamera.orthographicSize = 1.25f;
                break;
            case ScreenType.Maybe_5x3:
            handsCamera.transform.localPosition = new Vector3(0, 2.62f, -12.89848f);
                handsCamera.orthographicSize = 1.34f;
                break;
            case ScreenType.Maybe_16x10:
            handsCamera.transform.localPosition = new Vector3(0, 2.632f, -12.57f);
                handsCamera.orthographicSize = 1.4f;
                break;
            case ScreenType.Maybe_3x2:
            handsCamera.transform.localPosition = new Vector3(0, 2.766f, -12.89848f);
                handsCamera.orthographicSize = 1.48f;
                break;
            case ScreenType.Maybe_4x3:
            handsCamera.transform.localPosition = new Vector3(0, 3.02f, -12.89848f);
                handsCamera.orthographicSize = 1.8f;
                break;
            // Any other screen type leaves the camera's position and size as they were.
            default:
                break;
        }
    }

    void Update() {
        currTouchCount = Input.touchCount;
        if (lastTouchCount == 0 && currTouchCount > 0) {
            currMajiang = GetTouchMajiang();
            if (currMajiang != null) {
                currMajiang.GetComponent<Majiang>().G_OnMouseEnter();
            }
        } else if (lastTouchCount > 0 && currTouchCount == 0) {
            if ( lastMajiang != null && currMajiang != null) {
                currMajiang.GetComponent<Majiang>().G_OnMouseDown();
                currMajiang.GetComponent<Majiang>().G_OnMouseExit();
            }
        } else if (currTouchCount > 0) {
            currMajiang = GetTouchMajiang();
            if (currMajiang != lastMajiang && lastMajiang != null) {
                lastMajiang.GetComponent<Majiang>().G_OnMouseExit();
            }
            if (currMajiang != null && currMajiang != lastMajiang) {
                currMajiang.GetComponent<Majiang>().G_OnMouseEnter();
            }
        } else {
            currMajiang = null;
        }
        lastTouchCount = currTouchCount; lastMajiang = currMajiang;
    }

    private Collider GetTouchMajiang() {
        // Only the first touch is used; callers run this only when touchCount is above zero, so
        // touches[0] exists.
        var mray = handsCamera.ScreenPointToRay(Input.touches[0].position);
        RaycastHit hit;
        // Only the nearest hit counts, and only if its tag is "canclick"; anything else returns
        // null.
        if (Physics.Raycast(mray, out hit) && hit.collider.tag.Equals("canclick"))
            return hit.collider;
        return null;
    }
}
