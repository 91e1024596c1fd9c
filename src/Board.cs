/*
 * Collects a row of numbered board cells, tag_1 to tag_count, in order. It takes models from
 * BoardBox_Property for "Ex" and from UpgradeBox_Property for "Up"; any other tag leaves the list
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class Board
{
    public int count;
    public string tag = "missing";
    public List<BingoBox> boardBoxList = new List<BingoBox>();

    public Board(string tag, int count)
    {
        this.count = count;
        boardBoxList.Clear();
        // List index i holds cell tag_(i+1), which the controller's in-order filling checks depend
        // on.
        for (int i = 0; i < count; i++)
        {
            switch (tag)
            {
                case "Ex":
                    boardBoxList.Add(GameObject.Find(tag + "_" + (1 + i)).GetComponent<BoardBox_Property>().boardBox);
                    break;
                case "Up":
                    boardBoxList.Add(GameObject.Find(tag + "_" + (1 + i)).GetComponent<UpgradeBox_Property>().upgradeBox);
                    break;
            }
            
        }
        this.tag = tag;
    }
}
