/*
 * Singleton component that adds nothing to its SingletonBehaviour base.
 */
using UnityEngine;

public class GameCenterController : SingletonBehaviour<GameCenterController>
{


}
