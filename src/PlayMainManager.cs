/*
 * Subclass of PlaySubMenuOld that adds no members of its own.
 */
using UnityEngine;

public class PlayMainManager : PlaySubMenuOld {


}
