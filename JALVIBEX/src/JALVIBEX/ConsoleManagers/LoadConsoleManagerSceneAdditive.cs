/*
 * Empty component with no fields or behaviour.
 */
using UnityEngine;

namespace JALVIBEX.ConsoleManagers
{
	public class LoadConsoleManagerSceneAdditive : MonoBehaviour
	{
	}
}
