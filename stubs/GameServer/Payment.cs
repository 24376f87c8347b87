// Stand-in of the game's server: the card top-up (-62). It is a payment stand-in: no card is ever paid, so a top-up
// never adds money; the offer (help pages, form prompts, the shop's top-up rows) goes after the player's record.
namespace GameServer
{
	public sealed partial class Session
	{
		static readonly string[] currencies = { "vàng", "ngọc" };

		/// <summary>The top-up offer, unasked: prompt and help pages for gold then gems, then the shop list's two top-up rows.</summary>
		void TopUpOffer()
		{
			Out o = new Out(-62).B(0);
			foreach (string c in currencies) o.U("Nhập số seri và mã thẻ cào để nạp " + c);
			foreach (string c in currencies)
				o.B(2).U("Nạp " + c + ": chọn Nạp thẻ, nhập số seri và mã thẻ cào rồi chọn Nạp " + c).U("Máy chủ thử: thẻ cào không được thanh toán, không cộng " + c);
			foreach (string c in currencies) o.U("Nạp " + c);
			Send(o);
		}

		/// <summary>A card: serial, code and currency (0 gold, 1 gems). It is never paid: the answer says so and the money stays.</summary>
		[Op(-62)]
		void TopUp(In r)
		{
			string serial = r.U();
			r.U();
			Send(new Out(-62).B(1).U("Thẻ " + serial + " chưa được thanh toán: không nạp được " + currencies[r.B() == 0 ? 0 : 1]));
		}
	}
}
