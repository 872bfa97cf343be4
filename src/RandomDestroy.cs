/*
 * Destroys every target after a random wait between delayRandom.x and delayRandom.y seconds.
 */
using System.Collections;
using UnityEngine;

public class RandomDestroy:MonoBehaviour
{
    public Vector2 delayRandom;

    public Object[] targets;

    IEnumerator Start() {
        yield return new WaitForSeconds(Random.Range(delayRandom.x, delayRandom.y));
        foreach (var go in targets)
        {
            Destroy(go);
        }
    }
}
