// Stand-in for Unity IAP's ProductCollection.
using System;

namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        public Product[] all;

        public Product WithID(string id) => Array.Find(all, p => p.definition.id == id);
    }
}
