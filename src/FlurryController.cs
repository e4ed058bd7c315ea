/*
 * Component whose Awake is empty, so attaching it has no effect.
 */
using UnityEngine;

public class FlurryController : MonoBehaviour
{
    void Awake()
    {
    }


}
