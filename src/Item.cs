/*
 * Plain container for bag contents, with no logic of its own.
 */
using System.Collections.Generic;

public class Item
{
    public int coin;
    public int cookie;
    public List<int> weapon;
    public int crystal;
    public List<int> CrystalLevel;
}
