/*
 * Draws the noodle as a line through the world positions of points. It updates every frame, and
 * because of ExecuteInEditMode it also does so in the editor.
 */
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

[ExecuteInEditMode]
[RequireComponent(typeof(LineRenderer))]
public class Noodle : MonoBehaviour {
    public LineRenderer lineRenderer;
    public Transform[] points;

    private Rigidbody2D rigidbody2;

    public void Start() {
        lineRenderer = GetComponent <LineRenderer>();
        lineRenderer.positionCount = points.Length;
    }

    public void Update() {
        lineRenderer.SetPositions(points.Select(q=>q.position).ToArray());
    }
}
