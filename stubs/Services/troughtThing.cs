// Stand-in for troughtThing, an outside script on the sprite's pivot: the game only looks it up, so it does nothing.
using UnityEngine;

public class troughtThing : MonoBehaviour
{
}
