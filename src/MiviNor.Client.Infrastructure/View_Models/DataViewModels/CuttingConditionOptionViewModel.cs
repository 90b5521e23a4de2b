/*
 * Pairs a cutting condition value with a display caption; both are set once in the constructor and
 * exposed read-only.
 */
using MiviNor.Enumerations.Pub;

namespace MiviNor.Client.Infrastructure.View_Models.DataViewModels
{
    public class CuttingConditionOptionViewModel
    {
        private readonly CuttingCondition _cuttingCondition;
        private readonly string _caption;

        public CuttingCondition Option => _cuttingCondition;
        public string Caption => _caption;

        /// <summary>
        /// Nothing is validated here, so a null caption is stored as given.
        /// </summary>
        public CuttingConditionOptionViewModel(CuttingCondition cuttingCondition, string caption)
        {
            _cuttingCondition = cuttingCondition;
            _caption = caption;
        }
    }
}
