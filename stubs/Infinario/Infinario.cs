// Stand-in for the Infinario analytics SDK: what InfinarioHelper calls, each call printed; nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Infinario
{
    public class Infinario
    {
        private static readonly Infinario instance = new Infinario();

        public static Infinario GetInstance() => instance;

        public void Initialize(string projectToken) => Debug.Log("[Infinario] started for project " + projectToken);

        public void Track(string eventType, Dictionary<string, object> properties = null) =>
            Debug.Log("[Infinario] track \"" + eventType + "\"" + describe(properties));

        public void Update(Dictionary<string, object> attributes) => Debug.Log("[Infinario] update customer" + describe(attributes));

        public void Identify(string customerId, Dictionary<string, object> attributes) =>
            Debug.Log("[Infinario] identify " + customerId + describe(attributes));

        private static string describe(Dictionary<string, object> values) =>
            values == null ? "" : " {" + string.Join(", ", values.Select(pair => pair.Key + ": " + pair.Value)) + "}";
    }
}
