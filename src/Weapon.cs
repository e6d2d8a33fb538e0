/*
 * Holds a fixed catalog of four weapons whose list position equals their No, so Shop indexes it by
 * number; resale is three fifths of buy rounded down, so 15 sells for 9.
 */
using System.Collections.Generic;
using System.Runtime;
using UnityEngine;

public class Weapon
{

    public int No;
    public string name;
    public int attack;
    public int buy;
    public int sold;

    public static readonly List<Weapon> weapons = new List<Weapon>
    {
        new Weapon(0, "劍", 2, 10),
        new Weapon(1, "堅固的劍", 4, 15),
        new Weapon(2, "斷鋼神劍", 8, 50),
        new Weapon(3, "鋒利的劍", 6, 30)
    };

    public Weapon(int no, string n, int a, int b)
    {
        No = no;
        name = n;
        attack = a;
        buy = b;
        sold = b*3/5;
    }
}
