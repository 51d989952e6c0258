// Stand-in for the Facebook SDK, as src/Facebook/Unity/Example/Pay.cs uses it. FB.Canvas.Pay is a
// billing stand-in: it always answers unpaid (cancelled, nothing bought); only a test's own call
// (FB.Canvas.AnswerPaid, internal) may make it answer paid.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IPayResult : IResult
    {
    }

    class PayResult : IPayResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
    }

    public static class FB
    {
        public static class Canvas
        {
            internal static bool AnswerPaid;

            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null,
                int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null,
                string data = null, string promoId = null, FacebookDelegate<IPayResult> callback = null)
            {
                var result = AnswerPaid
                    ? new PayResult { RawResult = "{\"status\":\"completed\",\"product\":\"" + product + "\",\"quantity\":" + quantity + "}" }
                    : new PayResult { Cancelled = true, RawResult = "{\"cancelled\":true,\"product\":\"" + product + "\"}" };
                if (callback != null) callback(result);
            }
        }
    }
}

namespace Facebook.Unity.Example
{
    /// <summary>
    /// A menu drawn by OnGUI. The start types into its field (Type) and presses its buttons by
    /// label (Press); the last result is kept in LastResponse.
    /// </summary>
    public abstract class MenuBase : MonoBehaviour
    {
        string typed;
        readonly HashSet<string> pressed = new HashSet<string>();
        public string LastResponse = string.Empty;

        /// <summary>The next text field drawn takes this text.</summary>
        public void Type(string text) { typed = text; }
        public void Press(string label) { pressed.Add(label); }

        protected abstract void GetGui();

        void OnGUI() { GetGui(); }

        protected bool LabelAndTextField(string label, ref string text)
        {
            if (typed == null) return false;
            text = typed;
            typed = null;
            return true;
        }

        protected bool Button(string label) { return pressed.Remove(label); }

        protected void HandleResult(IResult result)
        {
            LastResponse = result == null ? "Null Response" : result.Cancelled ? "Cancelled: " + result.RawResult : result.Error ?? "Success: " + result.RawResult;
        }
    }
}
