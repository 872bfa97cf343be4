/*
 * Unity component that holds one UI Image and an Image array exposed as public fields, and walks
 * the array at start.
 */
#region using

using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using UnityEngine.UI;
#endregion
public class Test : MonoBehaviour
{
    public Image aa;
    [ArrayEx]
    public Image[] SSS;
    /// <summary>
    /// Unity calls Start once, before the component's first frame update.
    /// </summary>
    void Start()
    {
        foreach (var item in SSS)
        {
		}
	}
}
