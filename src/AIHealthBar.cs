/*
 * Declares a component with no members, so attaching it adds no behaviour.
 */
using PririLix.Messages;
using UnityEngine;
using UnityEngine.UI;

public class AIHealthBar : MonoBehaviour
{
}
