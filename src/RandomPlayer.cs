/*
 * Randomizes a placed object's start. Its controls stay off and its child rigidbodies stop
 * simulating while it is shifted by a random offset. After a random delay of up to
 * TimeEnableRandom seconds, both are turned back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomPlayer : MonoBehaviour
{
    [Header("位置随机偏移")]
    public Vector2 PosRandomOffset;
    public float TimeEnableRandom;

    public Behaviour[] controlsUntilTimein;
    private void Awake()
    {
        foreach(var q in controlsUntilTimein)
        {
            q.enabled = false;
        }
    }
    IEnumerator Start()
    {
        var rigidbodies = GetComponentsInChildren<Rigidbody2D>();
        foreach(var q in rigidbodies)
        {
            q.simulated = false;
        }
        // The offset scales with the x distance to one; e.g. PosRandomOffset (1, 0.5) with one 3
        // units to the right shifts x by up to ±3 and y by up to ±1.5.
        this.transform.position += new Vector3(Random.Range(-PosRandomOffset.x, PosRandomOffset.x), Random.Range(-PosRandomOffset.y, PosRandomOffset.y),0) * (one.position.x - transform.position.x);
        yield return new WaitForSeconds(Random.Range(0,TimeEnableRandom));
        foreach (var q in controlsUntilTimein)
        {
            q.enabled = true;
        }
        foreach (var q in rigidbodies)
        {
            q.simulated = true;
        }
    }

    public Transform one;
    private void OnDrawGizmosSelected()
    {
        var r = (one.position.x - transform.position.x) * 2;
        // Draws the same range that Start uses, so with the example above the box is 6 by 3.
        Gizmos.DrawWireCube(transform.position, new Vector2(PosRandomOffset.x * r,PosRandomOffset.y*r));
    }
}
