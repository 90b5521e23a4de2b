/*
 * Holds per-brand branding resources and three event-argument types for machine, turret and
 * spindle events. ClientBrandingResources keeps the brand and catalog actions from its constructor
 * and loads the tile-right and custom logos on first read, caching each one. Each event-argument
 * class only carries the object passed to its constructor.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Media;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface.NcMachine;
using ImageHandler = MiviNor.Client.ImageResources.StaticImageResource;
using MiviNor.Client.ServicesInterface.Branding;

namespace MiviNor.Client.Infrastructure.Managers
{
    public class ClientBrandingResources
    {
        #region Properties :-
        
        private ImageSource _tileLogoRight;
        private ImageSource _customLogo;
        private double _featuresFontSize;
        private Brand _brand;
        private int _customLogoHeight;
        private IBrandCatalogActions _catalogActions;
        private ImageSource _tileLogoBackground;


        public ImageSource TileLogoRight
        {
            get
            {
                // The ?? pattern loads and stores the logo on first read. A null result is not
                // cached, so the lookup repeats on the next read, and a null _catalogActions makes
                // it throw.
                return _tileLogoRight ?? (_tileLogoRight = _catalogActions.ImageResources.GetTileLogoRight(_brand));
            }
        }

        public ImageSource CustomLogo
        {
            get
            {
                return _customLogo ?? (_customLogo = _catalogActions.ImageResources.GetCustomLogo(_brand));
            }
        }

        public int CustomLogoHeight
        {
            get
            {
                return _customLogoHeight;
            }
        }

        /// <summary>
        /// Included public so we can sub-class this for brand specific implementation
        /// </summary>
        public ClientBrandingResources(Brand brand, IBrandCatalogActions catalogActions)
        {
            _brand = brand;
            _catalogActions = catalogActions;
            InitializeBrandResources();
        }


        #endregion Properties



        #region Methods :-

        private void InitializeBrandResources()
        {

        }

        #endregion Methods

    }

    /// <summary>
    /// Carries the machine an event concerns. The machine is set only through the constructor.
    /// </summary>
    public class NcMachineEventArgs : EventArgs
    {
        public INcMachine Machine { get; private set; }

        public NcMachineEventArgs(INcMachine machine)
        {
            this.Machine = machine;
        }
    }

    /// <summary>
    /// Like NcMachineEventArgs, this carries one turret that is fixed at construction;
    /// NcSpindleEventArgs below follows the same pattern for a spindle.
    /// </summary>
    public class NcTurretEventArgs : EventArgs
    {
        public INcTurret Turret { get; private set; }

        public NcTurretEventArgs(INcTurret turret)
        {
            this.Turret = turret;
        }
    }

    public class NcSpindleEventArgs : EventArgs
    {
        public INcSpindle Spindle { get; private set; }

        public NcSpindleEventArgs(INcSpindle spindle)
        {
            this.Spindle = spindle;
        }
    }
}
