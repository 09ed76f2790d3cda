/*
 * Holds the open and closed sprites, the colour and the coin sprite for one case kind as a
 * ScriptableObject asset, exposing them read-only.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Case Data", menuName = "ScriptableObject/Case Data")]
public class DataCase : ScriptableObject
{
    [SerializeField] Sprite openCase;
    [SerializeField] Sprite closedCase;
    [SerializeField] Color32 colorCase;
    [SerializeField] Sprite coin;
    public Sprite OpenCase => openCase;
    public Sprite ClosedCase => closedCase;
    public Sprite Coin => coin;
    public Color32 ColorCase => colorCase;
}
