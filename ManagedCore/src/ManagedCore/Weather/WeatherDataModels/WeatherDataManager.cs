/*
 * Reads an XML index file into a list of regions, each holding the states built from its STATE
 * elements. Each manager constructor creates one Region per REGION element, and each Region
 * creates its own State objects. When the ignore flag is set, states with no stations are pruned
 * first inside each Region, then regions left with no states. A static helper gives great-circle
 * distances in meters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Linq;
using ManagedCore;

namespace ManagedCore.Weather.WeatherDataModels
{    
    public class WeatherManager
    {            
        private List<Region> _regions = new List<Region>();                

        public static Uri RemoteBaseUri { get; set; }

        public static Uri LocalUri { get; private set; }

        static WeatherManager()
        {
            RemoteBaseUri = LanlevioServer.WeatherDataWEBUri;
        }
        
        //parse index file for station list and location info            
        public WeatherManager(string indexFile, Uri localUri, bool ignoreNoneLocalStations)
        {                        
            // LocalUri is static, so each new manager overwrites it for every instance.
            LocalUri = localUri;                       
            XDocument xdoc = XDocument.Load(indexFile);

            // Descendants matches REGION elements at any depth, and the lazy Select builds each
            // Region only when AddRange enumerates it.
            var r = (xdoc.Descendants(FriendlyName.Get(() => WEATHER.REGION))).Select(x => new Region(x, ignoreNoneLocalStations));           
            _regions.AddRange(r);                                    

            if (ignoreNoneLocalStations)
            {
                List<Region> listOfReg = new List<Region>();
                // Each Region has already dropped its states without stations, so an empty region
                // here had no stations kept at all.
                foreach (Region d in this.Regions)
                {
                    if (d.States.Count > 0)
                    {
                        listOfReg.Add(d);                                               
                    }
                }
                _regions = listOfReg;
            }
        }
       
        public List<Region> Regions
        {
            get
            {
                return _regions;
            }
        }
        /// <summary>
        /// Return the distance in meters between (lat1, lon1) and (lat2, lon2).
        /// </summary>
        static double ToRadians(double deg) { return (Math.PI * deg / 180.0); }
        /// <summary>
        /// Spherical law of cosines with a radius of 6,378,000 m; inputs are degrees. Rounding can
        /// push the cosine slightly above 1 for identical points, so it is clamped to [-1, 1] before Acos.
        /// </summary>
        public static double CalculateDistance(double lat1, double lon1, double lat2, double lon2) 
        { 
            // Example: (0, 0) to (0, 1) gives cos(1°), whose Acos is 0.017453 rad, times 6378000
            // is about 111317 m.
            return (Math.Acos(Math.Min(1.0, Math.Max(-1.0, Math.Sin(ToRadians(lat1)) * Math.Sin(ToRadians(lat2)) + Math.Cos(ToRadians(lat1))
                    * Math.Cos(ToRadians(lat2)) * Math.Cos(ToRadians(lon2 - lon1))))) * 6378000);
        }                       
    }

    public class Region
    {
       private List<State> _states = new List<State>();

       /// <summary>
       /// The live list is returned, so callers that change it change this region.
       /// </summary>
       public List<State> States 
       {
           get { return _states; }
       }

       private string _name;
       public string Name 
       {
           get { return _name;}
           set { _name = value; }
       }

       public string LocalizedName
       {
           get 
           {
               // The key is the prefix followed by Name, so a Name of "West" looks up
               // "WeatherBrowserConstantKeyWest".
               return(ManagedLocale.Locale.LoadString(string.Format("WeatherBrowserConstantKey{0}", Name)));
           }
       }

       //Add a new constructor parameter to determin whether to ignore or include non local stations of a region
       public Region(XElement xElement, bool ignoreNoneLocalStations)
       {
           // If the name attribute is missing, Attribute returns null and reading Value throws.
           XAttribute xStationName = xElement.Attribute(FriendlyName.Get(() => WEATHER.NAME));
           Name = xStationName.Value;
           var s = (xElement.Descendants(FriendlyName.Get(() => WEATHER.STATE))).Select(x => new State(x, ignoreNoneLocalStations));
           _states.AddRange(s);
           if (ignoreNoneLocalStations)
           {
               List<State> listOfState = new List<State>();
               foreach (State d in this.States)
               {
                   if (d.Stations.Count > 0)
                   {
                       listOfState.Add(d);
                   }
               }
               // The list is replaced, so States returns only the states that have stations.
               _states = listOfState;
           }
       }                 
    }    
}
