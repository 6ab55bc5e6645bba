/*
 * Caches the parent object's RoleFunction at Awake for other scripts to read.
 */
using UnityEngine;

public class Trail : MonoBehaviour
{
    public RoleFunction roleFunction;

    private void Awake()
    {
        roleFunction = transform.parent.GetComponent<RoleFunction>();
    }
}
