using System;
using System.Linq;
using PbCore;
using System.Collections.ObjectModel;
using System.Collections;
using System.IO;

namespace PbApplication
{
    public class CommandLineMgr
    {
        #region define fields
        CommandOption m_currentCommandOption = CommandOption.UnKnown;
        #endregion

        #region public methods
        public Collection<ICommandLineCmd> GetCommandList(ReadOnlyCollection<string> CommandLines)
        {
            // reset
            m_currentCommandOption = CommandOption.UnKnown;

            Collection<ICommandLineCmd> commandList = new Collection<ICommandLineCmd>();

            for (int i = 0; i < CommandLines.Count; i++)
            {
                ICommandLineCmd lineCommand = CommandBuilder.BuildMaterialCommand(CommandLines[i], CommandLines);

                if (lineCommand != null && i == 0)
                {
                    m_currentCommandOption = lineCommand.CommandOption;

                    if (CommandOption.UnKnown == m_currentCommandOption || CommandOption.Directory == m_currentCommandOption)
                    {
                        m_currentCommandOption = CommandOption.Material;
                    }
                }

                if (lineCommand != null)
                {
                    #region build commands
                    switch (lineCommand.CommandOption)
                    {
                        case CommandOption.Material:
                            {
                                commandList.Add(lineCommand);
                            }
                            break;
                        case CommandOption.Directory:
                            {
                                commandList.Add(lineCommand);
                            }
                            break;
                        case CommandOption.Project:
                            {
                                if (CommandOption.Project == m_currentCommandOption ||
                                    CommandOption.Quit == m_currentCommandOption)
                                {
                                    commandList.Add(lineCommand);
                                }
                            }
                            break;
                        case CommandOption.Input:
                            {
                                commandList.Add(lineCommand);
                            }
                            break;
                        case CommandOption.Quit:
                            {
                                commandList.Insert(0, lineCommand);
                                m_currentCommandOption = CommandOption.Quit;
                            }
                            break;
                        case CommandOption.TempProject:
                            {
                                commandList.Add(lineCommand);
                            }
                            break;
                        case CommandOption.DeleteProject:
                            {
                                commandList.Add(lineCommand);
                            }
                            break;
                        case CommandOption.UnKnown:
                            {
                                if (CommandOption.Quit == m_currentCommandOption)
                                {
                                    commandList.Add(lineCommand);
                                }
                            }
                            break;
                        case CommandOption.ShopDemo:
                            {
                                commandList.Add(lineCommand);
                                m_currentCommandOption = CommandOption.ShopDemo;
                            }
                            break;


                    }
                    #endregion
                }

                if (CommandOption.Project == m_currentCommandOption)
                {
                    break;
                }
            }

            return commandList;
        }

        /// <summary>
        /// get the very first command option
        /// </summary>
        public CommandOption CurrentCommandOption
        {
            get
            {
                return m_currentCommandOption;
            }
        }

        /// <summary>
        /// reset before create a operation
        /// </summary>
        public void Reset()
        {
            m_currentCommandOption = CommandOption.UnKnown;
        }

        #endregion
    }

    /// <summary>
    /// command builder
    /// </summary>
    public static class CommandBuilder
    {
        /// <summary>
        /// build one command from command string
        /// </summary>
        /// <param name="commandValue">string from command line</param>
        /// <returns>a base class of commands</returns>
        public static ICommandLineCmd BuildMaterialCommand(string commandValue, params object[] args)
        {
            CommandOption commandOption = GetCommandOption(commandValue);

            ICommandLineCmd result = null;

            switch (commandOption)
            {
                case CommandOption.Quit:
                    {
                        result = new QuitCommand();
                    }
                    break;
                case CommandOption.Input:
                    {
                        ReadOnlyCollection<string> values = args[0] as ReadOnlyCollection<string>;

                        ArrayList parameters = new ArrayList();

                        if (values != null)
                        {
                            for (int i = 1; i < values.Count; i++)
                            {
                                if (CommandBuildChecker.Check(values[i], CommandOption.Input))
                                {
                                    parameters.Add(values[i]);
                                }
                            }

                            result = new InputCommand(new InputParameter(parameters));
                        }

                    }
                    break;
                case CommandOption.Material:
                    {
                        if (CommandBuildChecker.Check(commandValue, CommandOption.Material))
                        {
                            result = new MaterialCommand(new MaterialParameter(commandValue));
                        }
                    }
                    break;
                case CommandOption.Directory:
                    {
                        if (CommandBuildChecker.Check(commandValue, CommandOption.Directory))
                        {
                            // Get a filefinder to find all material
                            FileFinder finder = new FileFinder();
                            finder.FoundFile(new string[] { commandValue }, DirectoryLevel.First);

                            if (finder.MaterialList != null && ((ArrayList)finder.MaterialList).Count > 0)
                            {
                                result = new DirectoryCommand(new DirectoryParameter(finder.MaterialList));
                            }
                        }
                    }
                    break;
                case CommandOption.Project:
                    {
                        if (CommandBuildChecker.Check(commandValue, CommandOption.Project))
                        {
                            result = new ProjectCommand(new ProjectParameter(commandValue));
                        }
                    }
                    break;
                case CommandOption.TempProject:
                    {
                        // ../VMStory.exe /tmp $env:Temp\VMStory\tmpprj.pbt 
                        // ../VMStory.exe /tmp $env:Temp\VMStory\tmpprj.pbt $env:Temp\VMStory\tmpprj.pbt

                        ReadOnlyCollection<string> values = args[0] as ReadOnlyCollection<string>;
                        TempProjectParameterArgs tempProjectParameterArgs;
                        if (values != null && values.Count > 1)
                        {
                            tempProjectParameterArgs.IsDeleteProject = false;

                            if (values.Count > 2)
                            {
                                tempProjectParameterArgs.IsDeleteProject = true;

                                if (CommandBuildChecker.Check(values[2], CommandOption.Project))
                                {
                                    tempProjectParameterArgs.FileName = values[2];

                                    result = new TempProjectParameterCommand(new TempProjectParameter(tempProjectParameterArgs));
                                }
                            }
                            else
                            {
                                if (CommandBuildChecker.Check(values[1], CommandOption.Project))
                                {
                                    tempProjectParameterArgs.FileName = values[1];

                                    result = new TempProjectParameterCommand(new TempProjectParameter(tempProjectParameterArgs));
                                }
                            }
                        }
                    }
                    break;
                case CommandOption.DeleteProject:
                    {
                        ReadOnlyCollection<string> values = args[0] as ReadOnlyCollection<string>;

                        if (values != null && values.Count > 1)
                        {
                            if (CommandBuildChecker.Check(values[1], CommandOption.Project))
                            {
                                result = new DeleteProjectCommand(new DeleteProjectParameter(values[1]));
                            }
                        }
                    }
                    break;
                case CommandOption.UnKnown:
                    {
                        if (CommandBuildChecker.Check(commandValue, CommandOption.UnKnown))
                        {
                            result = new UnKnownCommand(new UnKnownParameter(commandValue));
                        }
                    }
                    break;
                case CommandOption.ShopDemo:
                    {
                        result = new ShopDemoCommand();
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// decide which command option the value is
        /// </summary>
        /// <param name="commnadValue">value string</param>
        /// <returns>command option's enum</returns>
        private static CommandOption GetCommandOption(string commnadValue)
        {
            if (commnadValue.ToLower() == "quit" || commnadValue.ToLower() == "-quit" || commnadValue.ToLower() == "/quit" || commnadValue.ToLower() == "\\quit")
            {
                return CommandOption.Quit;
            }

            if (commnadValue.ToLower() == "/input")
            {
                return CommandOption.Input;
            }

            if (commnadValue.ToLower() == "/tmp")
            {
                return CommandOption.TempProject;
            }

            if (commnadValue.ToLower() == "/delete")
            {
                return CommandOption.DeleteProject;
            }

            if (commnadValue.ToLower() == "/demo")
            {
                return CommandOption.ShopDemo;
            }

            if (-1 >= commnadValue.IndexOf(":"))
            {
                commnadValue = Path.Combine(Directory.GetCurrentDirectory(), commnadValue);
            }

            if (FileChecker.CheckFile(commnadValue, FileType.Material))
            {
                return CommandOption.Material;
            }

            if (FileChecker.CheckFile(commnadValue, FileType.ProjectFile))
            {
                return CommandOption.Project;
            }

            if (System.IO.Directory.Exists(commnadValue))
            {
                return CommandOption.Directory;
            }

            return CommandOption.UnKnown;
        }
    }
}
