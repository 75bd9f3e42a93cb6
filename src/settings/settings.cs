/*
 * Loads connection and behaviour settings once, at construction. Defaults go into a string-keyed
 * hashtable, elements of an XML file under the relative "Data Folder" replace or add entries, and
 * then the fixed keys are copied into typed fields that the getters return. Any failure while
 * reading or converting shows a message box and ends the process with exit code 1, so a
 * constructor that returns has set every field.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace settings
{
    public class Settings
    {
        /// <summary>
        /// Keys are enum member names such as "ip". Defaults are strings, except the two booleans,
        /// which stay bool until a file entry replaces them with strings.
        /// </summary>
        private Hashtable m_hashSettings;
        /// <summary>
        /// Only these names are copied into fields; other file elements stay in the hashtable.
        /// </summary>
        public enum SETTINGS { ip, port, user, pass, path, overwrite, backup };
        private String Ip;
        private String Port;
        private String User;
        private String Pass;
        private String Path;
        private Boolean Overwrite;
        private Boolean Backup;

        public Settings()
        {
            // Fills the hashtable, then parses it inside the same catch.
            readSettings();
        }

        public String getIp()
        {
            return Ip;
        }
        public String getPort()
        {
            return Port;
        }
        public String getUser()
        {
            return User;
        }
        public String getPass()
        {
            return Pass;
        }
        public String getPath()
        {
            return Path;
        }
        public Boolean getOverwrite()
        {
            return Overwrite;
        }
        public Boolean getBackup()
        {
            return Backup;
        }

        private void readSettings()
        {
            //Fill hashtable with settings
            m_hashSettings = new Hashtable();
            // A default applies to any key the file lacks. Element names must match exactly, so an
            // <IP> element adds a separate entry and leaves "ip" unchanged.
            m_hashSettings[SETTINGS.ip.ToString()] = "IP";
            m_hashSettings[SETTINGS.port.ToString()] = "21";
            m_hashSettings[SETTINGS.user.ToString()] = "Username";
            m_hashSettings[SETTINGS.pass.ToString()] = "Pass";
            m_hashSettings[SETTINGS.path.ToString()] = "/E/Apps/XBMC";
            m_hashSettings[SETTINGS.overwrite.ToString()] = false;
            m_hashSettings[SETTINGS.backup.ToString()] = false;


            try
            {
                // The path is relative to the working directory. Without the file, parseSettings
                // still runs on the defaults.
                if (File.Exists("Data Folder/Settings.xml"))
                {
                    XmlTextReader reader = new XmlTextReader("Data Folder/Settings.xml");
                    // An element that ReadElementString left current is not read past.
                    while ((reader.NodeType == XmlNodeType.Element && reader.Name != "Updater") || reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            String elementName = reader.Name;

                            if (elementName != "Updater")
                            {
                                // ReadElementString throws on an element with child elements,
                                // which lands in the catch. A repeated element name keeps its last
                                // value.
                                m_hashSettings[elementName] = reader.ReadElementString();
                            }
                        }
                    }
                    reader.Close();
                }
                parseSettings();
            }
            catch(Exception e)
            {
                MessageBox.Show("Problem parsing settings.xml, please delete the file\n"+e.Message, "UPDATER ERROR");
                // This ends the whole process, so the caller never gets an object built from bad
                // settings.
                System.Environment.Exit(1);
            }
        }
        private void parseSettings()
        {
            Ip = m_hashSettings[SETTINGS.ip.ToString()].ToString();
            Port = m_hashSettings[SETTINGS.port.ToString()].ToString();
            User = m_hashSettings[SETTINGS.user.ToString()].ToString();
            Pass = m_hashSettings[SETTINGS.pass.ToString()].ToString();
            Path = m_hashSettings[SETTINGS.path.ToString()].ToString();
            // A file value other than true or false throws a FormatException here, into the
            // catch in readSettings.
            Overwrite = Convert.ToBoolean(m_hashSettings[SETTINGS.overwrite.ToString()]);
            Backup = Convert.ToBoolean(m_hashSettings[SETTINGS.backup.ToString()]);
        }
    }
}
