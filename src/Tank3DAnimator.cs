/*
 * Reveals the Arrows one after another at ArrowsPerSecond, keeps the full row shown for one more
 * step, then hides them all and starts again. Disabling the component shows every arrow.
 */
using UnityEngine;
using System.Collections;

public class Tank3DAnimator : MonoBehaviour
{
    public Transform[] Arrows;
    public int ArrowsPerSecond;

    void OnEnable()
    {
        HideArrows();
        StartCoroutine(AnimateArrows());
    }

    void OnDisable()
    {
        foreach (Transform t in Arrows)
        {
            if (t != null)
            {
                t.gameObject.SetActive(true);
            }
        }
    }

    IEnumerator AnimateArrows()
    {
        int index = 0;
        while (true)
        {
            // Each step lasts 1 / ArrowsPerSecond seconds, e.g. 4 gives 0.25.
            yield return new WaitForSeconds(1.0f / ArrowsPerSecond);

            Arrows[index++].gameObject.SetActive(true);
            if (index == Arrows.Length)
            {
                index = 0;
                // The last arrow stays shown for one step before all hide.
                yield return new WaitForSeconds(1.0f / ArrowsPerSecond);
                HideArrows();
            }
        }
    }

    void HideArrows()
    {
        foreach (Transform t in Arrows)
        {
            t.gameObject.SetActive(false);
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
