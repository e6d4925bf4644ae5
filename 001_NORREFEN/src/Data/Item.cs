/*
 * Pairs a string key with a typed value; an object key is stored as its ToString text, and
 * ToString returns the key.
 */
namespace NORREFEN.Data
{
    public class Item<T>
    {
        public Item() { }
        public Item(string key) : this() { this.Key = key; }
        public Item(string key, T value) : this(key) { this.Value = value; }
        public Item(object key, T value) : this(key.ToString(), value) { }

        public string Key { get; set; }

        public T Value { get; set; }

        public override string ToString()
        {
            return Key;
        }
    }
}
