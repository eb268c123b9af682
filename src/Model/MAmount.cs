namespace galmeRo.mSecure.Model
{
    /// <summary>
    /// The number of items of one type or group, as the filter combos show it.
    /// </summary>
    public class MAmount
    {
        public MAmount(int id, string name)
            : this(id, name, 0)
        {
        }

        public MAmount(int id, string name, int amount)
        {
            Id = id;
            Name = name;
            Amount = amount;
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public int Amount { get; set; }

        public string NameAmount
        {
            get { return string.Format("{0} ({1})", Name, Amount); }
        }

        public override string ToString()
        {
            return NameAmount;
        }
    }
}
