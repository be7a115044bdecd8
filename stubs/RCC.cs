// Plain stand-ins for two classes of the car-controller package, which no registry serves: the
// fields that the level reads and nothing else. No car physics or camera motion: the host sets speed.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
}

public class RCC_Camera : MonoBehaviour
{
    public float distance;
    public float height;
}
