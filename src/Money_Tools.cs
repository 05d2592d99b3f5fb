/*
 * Declares a MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using UnityEngine;
using Facebook.Unity;

public class Money_Tools : MonoBehaviour
{

  
}
