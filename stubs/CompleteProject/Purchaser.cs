// Stand-in for the store (Unity IAP's CompleteProject.Purchaser). There is no store here: every
// purchase answers unpaid and grants nothing.
using UnityEngine;

namespace CompleteProject
{
    public class Purchaser
    {
        public static Purchaser Instance = new Purchaser();

        public void BuyItem(int id)
        {
            Debug.Log("Purchaser: item " + id + " not paid, nothing granted");
        }
    }
}
