/*
 * Defines the project command, which carries a ProjectParameter under CommandOption.Project, and a
 * parameter type that wraps one string and returns it unchanged as CommandValue.
 */
namespace PbApplication
{
	public class ProjectCommand : ICommandLineCmd
	{
		ProjectParameter m_Parameter;

        public ProjectCommand(ProjectParameter parameter)
		{
			m_Parameter = parameter;
		}

		#region ICommandLineCmd メンバ

		public ICommandLineParameter Parameter
		{
			get { return m_Parameter; }
		}

		public CommandOption CommandOption
		{
			get { return CommandOption.Project; }
		}

		#endregion
	}

	public class DeleteProjectParameter : ICommandLineParameter
	{
		string m_Patameter;

		public DeleteProjectParameter(string deleteProjectParameter)
		{
			m_Patameter = deleteProjectParameter;
		}

		#region ICommandLineParameter メンバ

		public object CommandValue
		{
			get { return m_Patameter; }
		}

		#endregion
	}
}
