/*
 * Declares an empty GameData class with no fields or methods.
 */
using UnityEngine;

public class GameData
{

}
