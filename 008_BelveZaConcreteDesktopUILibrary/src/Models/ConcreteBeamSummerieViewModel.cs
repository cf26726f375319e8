/*
 * Holds fixed summary values for a concrete beam. The constructor stores eight strings and text
 * collections in private fields, and each getter returns its field unchanged, so nothing can be
 * altered after construction.
 */
using System.Collections.Generic;
namespace BelveZa.Concrete.DesktopUI.Library.Models
{
	public class ConcreteBeamSummerieViewModel
	{
		/// <summary>
		/// These empty initial values never last, because the constructor assigns every field. A
		/// null argument is stored and later returned by its getter as null.
		/// </summary>
		string _fckTitle = "";
		string _fck = "";
		string _StirrupsFykTitle = "";
		string _fyk = "";
		string _stirrups = "";
		IEnumerable<RebarsTextViewModel> _AllRebarsTexts = new List<RebarsTextViewModel>();
		IEnumerable<ListViewViewModel> _AllConcreteTexts = new List<ListViewViewModel>();
		string _fykReinforcement = "";



		/// <summary>
		/// The argument order differs from the field order: the concrete texts come third and the
		/// stirrup title fourth, so positional callers must follow this list.
		/// </summary>
		public ConcreteBeamSummerieViewModel(string fckTitle, string fck, IEnumerable<ListViewViewModel> allConcreteTexts, string stirrupsFykTitle, string fyk, string stirrups, IEnumerable<RebarsTextViewModel> allRebarsTexts, string fykReinforcement)
		{
			_fckTitle = fckTitle;
			_fck = fck;
			_StirrupsFykTitle = stirrupsFykTitle;
			_fyk = fyk;
			_stirrups = stirrups;
			_AllRebarsTexts = allRebarsTexts;
			_fykReinforcement = fykReinforcement;
			_AllConcreteTexts = allConcreteTexts;
		}

		public string fckTitle
		{
			get { return _fckTitle; }
		}
		public string fck
		{
			get { return _fck; }
		}

		public IEnumerable<ListViewViewModel> AllConcreteTexts
		{
			get { return _AllConcreteTexts; }
		}
		public string StirrupsFykTitle
		{
			get { return _StirrupsFykTitle; }
		}
		public string fyk
		{
			get { return _fyk; }
		}
		public string stirrups
		{
			get { return _stirrups; }
		}
		public IEnumerable<RebarsTextViewModel> AllRebarsTexts
		{
			get { return _AllRebarsTexts; }
		}
		public string fykReinforcement
		{
			get { return _fykReinforcement; }
		}




	}

}
