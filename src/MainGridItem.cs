using UnityEngine;

/**
 * @file MainGridItem.cs
 * * 
 * @date 2016-06-03
 */	
public class MainGridItem : MonoBehaviour
{
}
