/*
 * An empty UIController subclass whose behavior all comes from the base class.
 */
using UnityEngine;
using ex2D;


public class UIMyStatus : UIController
{
}
