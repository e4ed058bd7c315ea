/*
 * Declares an empty component deriving from SingletonBehaviour with itself as parameter.
 */
using UnityEngine;

public class CarMain : SingletonBehaviour<CarMain>
{
}
