/*
 * Serializable data record of one player's profile values with no behaviour; TopPlayers keeps
 * lists of it.
 */
using System;

[Serializable]
public class UserProfile {

    public string _id;
    public string name;
    public int level;
    public int score;
    public int gold;
    public int trains;
    public bool online;
    public int rank;
    public int trips;
    public int passengers;
    public int tickets;
    public int pass_mod;
}
