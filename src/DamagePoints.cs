/*
 * Fixed damage amounts for each attack type, read as shared static values.
 */
using UnityEngine;

public class DamagePoints
{
    public static float BIGPUNCH = 30;
    public static float SMALLPUNCH = 10;
    public static float BIGKICK = 30;
    public static float SMALLKICK = 10;
    public static float LEGSWEEP = 20;
    public static float GUNSHOT;
}
