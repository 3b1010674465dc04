/*
 * An empty behaviour with no fields or methods; adding it changes nothing per frame.
 */
using UnityEngine;

public class GameStateChangedHandler : MonoBehaviour
{
}
