/*
 * Spins the object every frame by the three fields as Euler degrees about its own axes, with no
 * time scaling.
 */
using UnityEngine;

public class Rotate_Shot_Button : MonoBehaviour {

    public float objStartRotationX;
    public float objStartRotationY;
    public float objStartRotationZ;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(objStartRotationX, objStartRotationY, objStartRotationZ), Space.Self);
    }
}
