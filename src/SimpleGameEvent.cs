namespace Assets.Scripts.GameEvent
{
    /// <summary>
    /// A location's event that shows its text (tavern, fountain, shop, ...).
    /// </summary>
    public class SimpleGameEvent : BaseGameEvent
    {
        public LocationNode.NodeType Type;
        public string Text;

        public SimpleGameEvent(LocationNode.NodeType type)
        {
            Type = type;
            Text = "EVENT_" + type.ToString().ToUpperInvariant();
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
