/*
 * Static lookup tables for unit damage and health, gold amounts and unit prices, readable without
 * an instance. Each damage and health array holds six entries (indexes 0 to 5) with 0 at index 0.
 * GoldPerLevel has 21 entries and UnitPrices has four.
 */
using UnityEngine;

public class StaticVariables : MonoBehaviour
{ 
    public static float[] AskerDamagePerLevel = { 0,10,15,20,25,40 };
    public static float[] OkcuDamagePerLevel = { 0, 15, 20, 30, 40, 50 };
    public static float[] SovalyeDamagePerLevel = { 0, 20, 40, 55, 80, 100 };
    public static float[] TankDamagePerLevel = { 0, 10, 15, 25, 30,35 };

    public static float[] AskerHealthPerLevel = { 0, 100, 120, 140, 160,200 };
    public static float[] OkcuHealthPerLevel = { 0, 75, 100, 110, 120,150 };
    public static float[] SovalyeHealthPerLevel = { 0, 200, 250, 300, 350,400 };
    public static float[] TankHealthPerLevel = { 0, 250, 300, 350, 400,600 };
    public static int [] GoldPerLevel = { 0,600, 1650, 750, 750, 1100, 1000 ,1000,4800,2000 ,4500 ,1000,1200,1000,1500,4000,3200,3200,4000,3500,4500};
    public static int[] UnitPrices = { 50,75,125,175};
}
