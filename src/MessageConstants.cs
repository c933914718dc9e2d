public static class MessageConstants
{
    private const string itemActionMessage = "{0} for {1} {2}?";
    private const string costumeActionMessage = "Buy for {0} Gems?";

    /// <summary>
    /// For example ("Sell", "120", "Chips") gives "Sell for 120 Chips?".
    /// </summary>
    public static string GetItemActionMessage(string action, string price, string currency)
    {
        return string.Format(itemActionMessage, action, price, currency);
    }

    /// <summary>
    /// Costumes are always paid in gems.
    /// </summary>
    public static string GetCostumeActionMessage(string cost)
    {
        return string.Format(costumeActionMessage, cost);
    }
}
