[System.Serializable]
public class CharacterTypeRank
{
    /// <summary>
    /// Index into PlayerCharacter.CharacterNames, as ItemInventoryList.GetItem takes it.
    /// </summary>
    public int CharacterType;
    public int Rank;
}
