/*
 * Holds an id, a text and a description, each a string set through a setter-only property.
 */
namespace ObleVel.Models
{
    public class Item
    {
        string id;
        string text;
        string description;
        public string Id { set => id = value; }
        public string Text { set => text = value; }
        public string Description { set => description = value; }
    }
}
