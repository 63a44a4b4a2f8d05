/*
 * Declares an empty MonoBehaviour; any instance carries only inherited Unity component behaviour.
 */
using UnityEngine;

public class CoroutineRunner : MonoBehaviour {

}
