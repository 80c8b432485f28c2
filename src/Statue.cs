/*
 * Both Start and Update are empty, so adding this component changes nothing.
 */
using UnityEngine;

public class Statue : MonoBehaviour
{
    void Start()
    {
    }

    public void Update()
    {
    }

}
