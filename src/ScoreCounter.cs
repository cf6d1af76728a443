/*
 * Shows an integer score in a Text and can animate it toward a target over a set duration.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreCounter : MonoBehaviour {
    public Text txtScore;
	public int score;
	public float duration = 0.5f;


    void OnGUI()
    {
        txtScore.text = "" + score;
    }
    public void GUIButtonCountTo(int target)
    {//only start the animation if it is active
        if(gameObject.activeInHierarchy && txtScore.gameObject.activeInHierarchy){
            // Stopping first makes a new target restart the count from the currently shown value.
            StopCoroutine("CountTo");
            StartCoroutine("CountTo", target);
        }
        
    }

    IEnumerator CountTo(int target)
    {
        int start = score;
        float timer = 0.0f;
        while (timer < duration)
        {
            float progress = timer / duration;          
            // For example, counting 0 to 10 over 0.5 s shows 5 at 0.25 s.
            score = (int)Mathf.Lerp(start, target, progress);
            
            yield return null;
            timer += Time.deltaTime;
        }

        // The loop exits before progress reaches 1, so the exact target is set here.
        score = target;
    }


}
