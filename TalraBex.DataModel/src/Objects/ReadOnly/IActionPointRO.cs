/*
 * Read-only view of an action point: its description, responsible contact, due date and status
 * values, plus the issue it belongs to and a set of issue-prefixed values.
 */
using System;

using TalraBex.Common;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;

namespace TalraBex.DataModel.Objects.ReadOnly
{
	/// <summary>
	/// Read only interface to an ActionPoint
	/// </summary>
	public interface IActionPointRO : IProjectDataObjectBaseRO
	{
		/// <summary>
		/// The new modifier hides the Id inherited from IProjectDataObjectBaseRO; both are
		/// get-only.
		/// </summary>
		new int Id { get; }

		string ActionDescription { get; }

		IContactRO ResponsibleContact { get; }

		DateTime DueDate { get; }

		eStatus Status { get; }

		ePerformance Performance { get; }

		eColour StatusColour { get; }

		bool IssueLogHidden { get; }

		int IssueLogCurrentUDSO { get; }

		int IssueLogSavedUDSO { get; }

		IIssueRO Issue { get; }

		string IssueName { get; }

		DateTime IssueDateRaised { get; }

		IBulletCollectionRO IssueBullets { get; }

		eIssueImpact IssueImpact { get; }

		IContactRO IssueResponsibleContact { get; }

		eIssueStatus IssueStatus { get; }
	}
}
