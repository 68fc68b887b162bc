/*
 * Empty abstract base that places vehicle enemies such as Tank under Enemy.
 */
using UnityEngine;

public abstract class Vehicle : Enemy
{
}
