/*
 * Facebook SDK example menu that shows a product text field and a button. Clicking the button
 * calls FB.Canvas.Pay for one unit of the typed product.
 */
namespace Facebook.Unity.Example
{
    using UnityEngine;

    class Pay : MenuBase
    {
        string payProduct = string.Empty;

        protected override void GetGui()
        {
            // Passing by ref lets the text field write each edit back into payProduct, so the
            // button sends whatever was last typed.
            this.LabelAndTextField("Product: ", ref this.payProduct);
            if (this.Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10f);
        }

        private void CallFBPay()
        {
            // Request, pricepoint, currency, data and promo arguments are left null, and the
            // response goes to HandleResult.
            FB.Canvas.Pay(
               product: this.payProduct,
                action: "purchaseitem",
                quantity: 1,
                requestId: null,
                pricepointId: null,
                testCurrency: null,
                data: null,
                promoId: null,
                callback: this.HandleResult);
        }
    }
}
