using UnityEngine;
using ex2D;


public class UIRanking : UIController
{
}
