/*
 * Fills one results row from an OverRankInfoArgs and highlights it in yellow when it is the
 * player's.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverRankInfo : MonoBehaviour
{
    public Image img;
    public Text rank;
    public Text playername;
    public Text carname;
    public Text time;
    public Image carrate;
    public Sprite[] sp;
    public void Show(object obj)
    {
        OverRankInfoArgs arg = obj as OverRankInfoArgs;
        // Colours are only ever set to yellow here and never reset.
        if (arg.isPlayer)
        {
            rank.color = Color.yellow;
            playername.color = Color.yellow;
            carname.color = Color.yellow;
            time.color = Color.yellow;
        }
        // The enum value cl indexes sp, so sp needs an entry for each value used.
        carrate.sprite = sp[(int)arg.cl];
        rank.text = arg.rank.ToString();
        playername.text = arg.racername;
        carname.text = arg.carname;
        time.text = arg.time;
    }
}
