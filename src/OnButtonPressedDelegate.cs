/*
 * Callback signature that receives an EX2D_Button and returns nothing.
 */
using UnityEngine;

public delegate void OnButtonPressedDelegate( EX2D_Button btn );
