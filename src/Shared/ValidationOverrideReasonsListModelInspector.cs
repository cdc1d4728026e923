/*
 * Holds the list of reasons to choose from when overriding validation, plus the user's current
 * choice. Selecting by position clears the isSelected flag on every reason, then sets it on the
 * chosen one. The list, the selected flag and the selected reason are saved and restored in that
 * order.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Shared
{
	public class ValidationOverrideReasonsListModelInspector : BaseLifecycleModelInspector, IValidationOverrideReasonsListModelInspector
	{
	    private List<ReasonType> _reasons;
		public List<ReasonType> Reasons
		{
			get { return _reasons; }
			set
			{
				_reasons = value;
				RaisePropertyChanged(() => Reasons);
			}
		}


	    private bool _userSelectedReason;
	    public bool UserSelectedReason
	    {
	        get { return _userSelectedReason; }
	        set
	        {
	            _userSelectedReason = value;
	            RaisePropertyChanged(() => UserSelectedReason);
	        }
	    }

		public ReasonType SelectedReason { get; set; }

		/// <summary>
		/// position must be a valid index into a non-null Reasons list, or the indexer throws.
		/// </summary>
		public void reasonSelected(int position)
		{
			// The setter runs only on the first selection, so the UserSelectedReason notification
			// is raised once instead of on every click.
			if (!_userSelectedReason)
                UserSelectedReason = true;

			SelectedReason = Reasons[position];

			foreach (var item in Reasons) 
				item.isSelected = false;
			
			SelectedReason.isSelected = true;
            // A notification is raised for Reasons even though the list object is the same, so
            // bound views pick up the changed isSelected flags.
            RaisePropertyChanged(() => Reasons);
		}
	    public override void Clear()
	    {
	         base.Clear();
				// Clear writes the fields directly, so no property-changed notifications are
				// raised.
				SelectedReason = null;
				_userSelectedReason = false;
				_reasons = null;
	    }

	    protected override void OnSaveState(ISerializer serializer, int flags)
	    {
			serializer.WriteSerializableList(_reasons, flags);
			serializer.WriteBoolean(_userSelectedReason);
			// The selected reason is written on its own after the list. On restore it is read as a
			// separate object.
			serializer.WriteSerializable(SelectedReason, flags);
	    }

	    protected override void OnRestoreState(IDeserializer deserializer)
	    {
			_reasons = deserializer.ReadDeserializableList<ReasonType>();
			_userSelectedReason = deserializer.ReadBoolean();
			SelectedReason = deserializer.ReadDeserializable<ReasonType>();
	    }
	}

}
