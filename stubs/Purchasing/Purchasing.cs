// Stand-in for Unity IAP (UnityEngine.Purchasing): the store always answers unpaid. A purchase
// through IAPButton fires onPurchaseFailed and never onPurchaseComplete. A Product can be built
// with a public constructor, so only code that calls a Fulfill method itself (tests) hands one over.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Fewer reasons than the enum in Unity IAP, which also has values such as
    /// ExistingPurchasePending and DuplicateTransaction, so the numeric values here differ from it.
    /// </summary>
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable,
        UserCancelled,
        PaymentDeclined,
        Unknown
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id) { this.id = id; }
        public string id { get; private set; }
    }

    public class Product
    {
        public Product(ProductDefinition definition) { this.definition = definition; }
        public Product(string id) : this(new ProductDefinition(id)) { }
        public ProductDefinition definition { get; private set; }
        public override string ToString() { return "Product " + definition?.id; }
    }

    /// <summary>A shop button's purchase component. PurchaseProduct() asks the store, which answers unpaid.</summary>
    public class IAPButton : MonoBehaviour
    {
        [Serializable]
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }

        /// <summary>(Product, PurchaseFailureReason) event; persistent calls may take both, the product alone, or nothing.</summary>
        [Serializable]
        public class OnPurchaseFailedEvent : UnityEventBase
        {
            [NonSerialized] List<Action<Product, PurchaseFailureReason>> calls;

            public void AddListener(Action<Product, PurchaseFailureReason> call) { (calls ??= new List<Action<Product, PurchaseFailureReason>>()).Add(call); }
            public void RemoveListener(Action<Product, PurchaseFailureReason> call) { calls?.RemoveAll(c => c == call); }
            public void RemoveAllListeners() { calls?.Clear(); }

            public void Invoke(Product product, PurchaseFailureReason reason)
            {
                if (persistentCalls != null)
                    foreach (PersistentCall call in persistentCalls.ToArray())
                    {
                        if (call == null || call.target == null || string.IsNullOrEmpty(call.method)) continue;
                        MethodInfo m = Find(call.target.GetType(), call.method);
                        if (m == null) throw new MissingMethodException(call.target.GetType().Name, call.method);
                        int n = m.GetParameters().Length;
                        object[] args = n == 2 ? new object[] { product, reason } : n == 1 ? new object[] { call.arg ?? product } : null;
                        try { m.Invoke(call.target, args); }
                        catch (TargetInvocationException e) when (e.InnerException != null)
                        {
                            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        }
                    }
                if (calls != null)
                    foreach (var c in calls.ToArray()) c(product, reason);
            }

            static MethodInfo Find(Type type, string name)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                MethodInfo best = null;
                foreach (MethodInfo m in type.GetMethods(flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 2
                        && (best == null || m.GetParameters().Length > best.GetParameters().Length))
                        best = m;
                return best;
            }
        }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        /// <summary>Buys productId: the stand-in store declines, so onPurchaseFailed fires.</summary>
        public void PurchaseProduct()
        {
            Debug.Log("IAP: purchase of " + productId + " answered unpaid (store stand-in)");
            // The failure reason is always PaymentDeclined, whereas in Unity IAP it comes from the
            // store's answer.
            onPurchaseFailed.Invoke(new Product(productId), PurchaseFailureReason.PaymentDeclined);
        }
    }
}
