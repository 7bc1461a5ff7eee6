/*
 * Runs the tutorial overlay. Show lifts a named UI object out of its parent into this overlay, in
 * front of a scaled backdrop, and Close puts every lifted object back. The step reached is kept in
 * currentTutor and saved to PlayerPrefs under tutor when Close is called without skip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorController : MonoBehaviour
{
    public int currentTutor = 1;
    public int maxTutor = 6;

    RectTransform viewForAction;
    int siblingIdx;
    Transform parent;

    List<int> indexes = new List<int>();
    List<Transform> parents = new List<Transform>();
    List<RectTransform> rectObjects = new List<RectTransform>();

    GameObject bg;

    public static List<string> tutorText = new List<string>();

    void Start()
    {
        gameObject.SetActive(false);
        bg = SFun.getChildGameObject(gameObject, "bg");

        // GetInt returns 0 for a missing key, so a new player starts at step 1.
        if(PlayerPrefs.GetInt("tutor") == 0)
            currentTutor = 1;
        else
            currentTutor = PlayerPrefs.GetInt("tutor");

        if(currentTutor < maxTutor)
            PlayerInfo.ResetAmmo();
    }

    public void Show(int currentTutor, GameObject targetParent, string targetName, Vector2 scale, Vector2 pos)
    {
        this.currentTutor = currentTutor;
        gameObject.SetActive(true);

        bg.GetComponent<RectTransform>().sizeDelta = new Vector2(3000,3000);
        bg.GetComponent<RectTransform>().localScale = scale;
        bg.GetComponent<RectTransform>().anchoredPosition = pos;

        StartCoroutine(Wt(targetParent, targetName));
    }

    /// <summary>
    /// Looks up the target one frame after Show; if no target is found, nothing is recorded for it.
    /// The three lists grow together, so one index gives an object, its old parent and its old
    /// sibling slot.
    /// </summary>
    IEnumerator Wt(GameObject targetParent, string targetName)
    {
        yield return null;

        GameObject targetObject = SFun.getChildGameObject(targetParent, targetName);
        if(targetObject != null)
        {
            viewForAction = targetObject.GetComponent<RectTransform>();
            rectObjects.Add(viewForAction);
            siblingIdx = viewForAction.GetSiblingIndex();
            indexes.Add(siblingIdx);

            parent = viewForAction.parent;
            parents.Add(parent);

            viewForAction.transform.SetParent(gameObject.transform);
            viewForAction.SetAsLastSibling();
        }
    }

    public void Close(bool skip = false)
    {
        // Each object returns to its old parent and sibling slot, the last lifted first, so each
        // parent holds the same children as when that object's index was saved.
        for(int i = rectObjects.Count - 1; i >= 0; i--)
        {
            rectObjects[i].transform.SetParent(parents[i]);
            rectObjects[i].SetSiblingIndex(indexes[i]);
        }
        rectObjects.Clear();
        indexes.Clear();
        parents.Clear();

        // Without skip the step is saved and the overlay stays active for the next Show; with skip
        // it is hidden and nothing is saved.
        if(!skip)
            PlayerPrefs.SetInt("tutor", currentTutor);
        else
            gameObject.SetActive(false);
    }

    public int GetCurrentTutor()
    {
        return currentTutor;
    }
}
