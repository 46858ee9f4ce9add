using UnityEngine;

// Added by the menu to each of its planes; the menu calls nothing on it.
public class MenuAirplaneHandler : MonoBehaviour
{
}
