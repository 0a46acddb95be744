// Stand-in for the vehicle package's camera (RCC_Camera). It does not follow the vehicle; it holds the
// interior-view switch that the package's camera button sets.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public static bool useInteriorCamera;
}
