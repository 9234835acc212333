/*
 * Fills a list of card payment entries in two separate calls, one giving the amount and payment
 * type and one giving the card transaction details. Each overload looks for the most recent entry
 * still missing its half, fills that half in place, and otherwise appends a new entry, so the two
 * calls pair up whichever comes first. Both catch any exception, return false and hand back the
 * message in lastErrorText instead of throwing.
 */
namespace LorvoNia.FiscalDriver
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Serilog;

    internal static class CardPaymentsExtensions
    {
        /// <summary>
        /// Sets the amount half of an entry. The sum is stored in hundredths, and a type of 0 means
        /// cash while any other number means cashless.
        /// </summary>
        internal static bool AddOrUpdatePayment(this List<CardPayment> cardPayments, double sum, int type, string label, out string lastErrorText)
        {
            Log.Information("Calling method [AddOrUpdatePayment], sum={sum}, type={type}", sum, type);
            bool result = false;
            lastErrorText = string.Empty;
            try
            {
                // Reuses the last entry whose Value is still exactly zero, which is how an entry
                // holding only card details gets its amount.
                CardPayment cardPayment = cardPayments.Count > 0 ? cardPayments.LastOrDefault(x => x.Value == 0) : null;

                if (cardPayment == null)
                {
                    // Math.Round uses banker's rounding by default, so a sum of 0.125 becomes 12.5
                    // and rounds to 12, not 13.
                    cardPayments.Add(new CardPayment { Type = type == 0 ? "CASH" : "CASHLESS", Value = Math.Round(sum * 100), Label = label });
                }
                else
                {
                    cardPayment.Type = type == 0 ? "CASH" : "CASHLESS";
                    cardPayment.Value = Math.Round(sum * 100);
                    cardPayment.Label = label;
                }

                result = true;
            }
            catch (Exception ex)
            {
                lastErrorText = ex.Message;
                // On failure the method returns false. An entry already added or partly updated
                // before the exception stays in the list.
                Log.Fatal("Update sum to card data > " + lastErrorText);
            }

            return result;
        }

        /// <summary>
        /// Sets the card details half of an entry, leaving its type and amount untouched.
        /// </summary>
        internal static bool AddOrUpdatePayment(this List<CardPayment> cardPayments, string cardMask, string bankName, string authCode, string rrn, string paymentSystem, string ownerName, string terminal, string acquirerAndSeller, string receiptNo, bool signatureRequired, out string lastErrorText)
        {
            Log.Information("Calling method [AddOrUpdatePayment], cardMask={cardMask}, bankName={bankName}, authCode={authCode}, acquirerAndSeller={acquirerAndSeller}, ownerName={ownerName}, paymentSystem={paymentSystem}, receiptNo={receiptNo}, signatureRequired={signatureRequired}, terminal={terminal}, rrn={rrn}", cardMask, bankName, authCode, acquirerAndSeller, ownerName, paymentSystem, receiptNo, signatureRequired, terminal, rrn);
            bool result = false;
            lastErrorText = string.Empty;
            try
            {
                // Matches only an entry whose nine text fields are all null or empty and which
                // already has a positive amount, taking the last such entry. SignatureRequired is
                // not part of this test.
                CardPayment cardPayment = cardPayments.Count > 0 ? cardPayments.LastOrDefault(x =>
                    string.IsNullOrEmpty(x.CardMask) &&
                    string.IsNullOrEmpty(x.BankName) &&
                    string.IsNullOrEmpty(x.AuthCode) &&
                    string.IsNullOrEmpty(x.AcquirerAndSeller) &&
                    string.IsNullOrEmpty(x.OwnerName) &&
                    string.IsNullOrEmpty(x.PaymentSystem) &&
                    string.IsNullOrEmpty(x.ReceiptNo) &&
                    string.IsNullOrEmpty(x.Terminal) &&
                    string.IsNullOrEmpty(x.Rrn) && 
                    x.Value > 0) : null;

                if (cardPayment == null)
                {
                    // A new entry here carries card details only, with no type or amount set, so a
                    // later amount call can complete it.
                    cardPayments.Add(new CardPayment 
                    { 
                        CardMask = cardMask, 
                        BankName = bankName, 
                        AuthCode = authCode,
                        AcquirerAndSeller = acquirerAndSeller,
                        OwnerName = ownerName,
                        PaymentSystem = paymentSystem,
                        ReceiptNo = receiptNo,
                        SignatureRequired = signatureRequired,
                        Terminal = terminal,
                        Rrn = rrn
                    });
                }
                else
                {
                    cardPayment.CardMask = cardMask;
                    cardPayment.BankName = bankName;
                    cardPayment.AuthCode = authCode;
                    cardPayment.AcquirerAndSeller = acquirerAndSeller;
                    cardPayment.OwnerName = ownerName;
                    cardPayment.PaymentSystem = paymentSystem;
                    cardPayment.ReceiptNo = receiptNo;
                    cardPayment.SignatureRequired = signatureRequired;
                    cardPayment.Terminal = terminal;
                    cardPayment.Rrn = rrn;
                }

                result = true;
            }
            catch (Exception ex)
            {
                lastErrorText = ex.Message;
                // The message is logged at Fatal level, but the caller only sees a false result
                // and lastErrorText.
                Log.Fatal("Update card data > " + lastErrorText);
            }

            return result;
        }
    }
}
