/*
 * Serializable holder for two lists of UserProfile. The constructor creates both empty, so they
 * are non-null when an instance is built with new.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TopPlayers
{
    public List<UserProfile> topStandart;
    // рядом со своим в десятке
    public List<UserProfile> topPlayerSurround;

    public TopPlayers()
    {
        topStandart = new List<UserProfile>();
        topPlayerSurround = new List<UserProfile>();
    }
}
