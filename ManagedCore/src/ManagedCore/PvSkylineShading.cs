/*
 * Pairs a session skyline name with a point on a layout plane, and caches that skyline's note,
 * annual solar access and bitmap name. UpdateName reads the cache from the session reached through
 * plane, model, scenario and scenario manager. The plane is excluded from XML, so an object built
 * by the parameterless constructor has no plane until UpdateMissingDeserializeParams supplies it
 * and refreshes the cache. Note, DisplayBmpName and AnnualSolarAccess have only getters, so
 * XmlSerializer leaves them out and they come back only through UpdateName.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

namespace ManagedCore
{
    /// <summary>
    /// Wraps a SessionK skyline object and adds location information so that 
    /// it can be shown in our modeless plane layout dialog.
    /// </summary>
    [Serializable]
    public class PvSkylineShading : PropertyChangeNotifier<PvSkylineShading>
    {
        private string _skyline;
        Point _testPos;
        private string _note;
        private string _displayBmp;
        private float _sunAccess;
        [XmlIgnore()]
        PvLayoutPlane m_plane;

        public PvSkylineShading(string skyline, Point pt, PvLayoutPlane plane)
        {
            this._testPos = new Point(-1, -1);
            this.m_plane = plane;
            _skyline = skyline;
            _testPos = pt;
            UpdateName();
        }

        public PvSkylineShading()
        {
            // With no point given, Location stays at (-1, -1) until it is assigned.
            this._testPos = new Point(-1, -1);
        }

        public void UpdateMissingDeserializeParams(PvLayoutPlane pvlp)
        {
            this.m_plane = pvlp;
            UpdateName();
        }

        [XmlIgnore()]
        public PvLayoutPlane PvLayoutPlane
        {
            get
            {
                return m_plane;
            }
        }

        public Point Location
        {
            get { return _testPos; }
            set
            {
                // Assigning the current point returns early, so no change notification is raised.
                if (value == _testPos)
                {
                    return;
                }
                else
                {
                    // Without a plane there is no simulator to reach, so the point is stored with
                    // no notification.
                    if (m_plane == null)
                    {
                        _testPos = value;
                    }
                    else
                    {
                        // The Suspender on the scenario's simulator is disposed only after Notify
                        // returns, so both the change and its notification happen inside its
                        // scope.
                        using (new ScenarioSimulator.Suspender(m_plane.ParentModel.ParentScenario.Simulator))
                        {
                            _testPos = value;
                            Notify(x => x.Location);
                        }
                    }

                }
            }
        }

        public string SessionSkylineName
        {
            get
            {
                return _skyline;
            }
            set
            {
                // Changing the name leaves the cached note, access and bitmap as they were until
                // UpdateName runs again.
                _skyline = value;
            }
        }

        public string Note
        {
            get { return _note; }
        }

        public string DisplayBmpName
        {
            get { return _displayBmp; }
        }

        public float AnnualSolarAccess
        {
            get { return _sunAccess; }
        }

        private void UpdateName()
        {
            // Needs m_plane and each parent in the chain to be non-null, or this throws.
            Session sess = m_plane.ParentModel.ParentScenario.ParentScenarioManager.ParentSession;
            using (BelroVel.MgSkyline mgs = sess.OpenSkyline(_skyline))
            {
                this._note = mgs.Note;
                this._sunAccess = mgs.AnnaulSolarAccess;
                this._displayBmp = mgs.DisplayBmpName;
            }
        }
    }
}
