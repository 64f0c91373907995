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

        /// <summary>
        /// A tavern opens the tavern screen; other events show their text and go back to the map when closed.
        /// </summary>
        public override void StartEvent(GameHistoryManager history)
        {
            if (Type == LocationNode.NodeType.Tavern)
            {
                ResourcesManager.Instance.Instantiate<CanvasTavern>(ResourcesCollection.UI, ResourcesUI.CanvasTavern).Initialize(history);
                return;
            }
            CanvasConfirmation canvas = ResourcesManager.Instance.Instantiate<CanvasConfirmation>(ResourcesCollection.UI, ResourcesUI.CanvasConfirmation);
            canvas.Initialize(Text);
            canvas.YesButton.onClick.AddListener(MainGameplayUI.Instance.ClickNextLocation);
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
