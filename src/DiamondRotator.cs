using UnityEngine;

public class DiamondRotator : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Spins at 50 degrees per second around local Z, independent of frame rate.
        transform.Rotate(new Vector3(0, 0, 50) * Time.deltaTime);
    }
}
