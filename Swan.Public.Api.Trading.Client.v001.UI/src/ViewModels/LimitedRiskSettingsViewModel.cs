/*
 * Holds the four limited-risk settings of a LimitedRiskSettingsDto as bindable properties. Update
 * copies a DTO in through the setters, and each setter, on a real change only, stores the value,
 * raises PropertyChanged and then its own changed event; ToDto builds a new DTO from the current
 * values. Two instances are equal when all four settings match, and the hash is computed from the
 * same four values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public class LimitedRiskSettingsViewModel : ViewModel, IUpdatableViewModel<LimitedRiskSettingsDto>, IEquatable<LimitedRiskSettingsViewModel>
    {
        private LimitedRiskType _limitedRiskType;
        private GuaranteedOrderChargeMethod _guaranteedOrderChargeMethod;
        private bool _autoOrdersEnabled;
        private bool _fullOrderMargining;

        /// <summary>
        /// Filling through Update sends construction through the setters, while only the empty
        /// default handlers are attached; a null argument fails when Update reads its first
        /// property.
        /// </summary>
        public LimitedRiskSettingsViewModel(LimitedRiskSettingsDto limitedRiskSettings)
        {
            Update(limitedRiskSettings);
        }

        /// <summary>
        /// Each setter skips unchanged values, so an update that repeats the current settings
        /// raises no events; settings change in the order below, so a listener on a later setting
        /// already sees the earlier ones updated.
        /// </summary>
        public virtual void Update(LimitedRiskSettingsDto update)
        {
            LimitedRiskType = update.LimitedRiskType;
            GuaranteedOrderChargeMethod = update.GuaranteedOrderChargeMethod;
            AutoOrdersEnabled = update.AutoOrdersEnabled;
            FullOrderMargining = update.FullOrderMargining;
        }

        public LimitedRiskType LimitedRiskType
        {
            get { return _limitedRiskType; }
            set
            {
                if (value == _limitedRiskType)
                {
                    return;
                }
                
                // Hack to get around Mvvmcross bug.
                _limitedRiskType = value;
                RaisePropertyChanged(() => LimitedRiskType);
                // PropertyChanged is raised before the dedicated event, so both binding and event
                // listeners see the new value.
                InvokeLimitedRiskTypeChanged();
            }
        }

        /// <summary>
        /// Starts with an empty delegate, so invoking it never meets null even with no subscribers;
        /// the other three events follow the same pattern.
        /// </summary>
        public event EventHandler LimitedRiskTypeChanged = delegate { };

        private void InvokeLimitedRiskTypeChanged()
        {
            LimitedRiskTypeChanged(this, EventArgs.Empty);
        }

        public GuaranteedOrderChargeMethod GuaranteedOrderChargeMethod
        {
            get { return _guaranteedOrderChargeMethod; }
            set
            {
                if (value == _guaranteedOrderChargeMethod)
                {
                    return;
                }
                
                // Hack to get around Mvvmcross bug.
                _guaranteedOrderChargeMethod = value;
                RaisePropertyChanged(() => GuaranteedOrderChargeMethod);
                InvokeGuaranteedOrderChargeMethodChanged();
            }
        }

        public event EventHandler GuaranteedOrderChargeMethodChanged = delegate { };

        private void InvokeGuaranteedOrderChargeMethodChanged()
        {
            GuaranteedOrderChargeMethodChanged(this, EventArgs.Empty);
        }

        public bool AutoOrdersEnabled
        {
            get { return _autoOrdersEnabled; }
            set
            {
                if (value == _autoOrdersEnabled)
                {
                    return;
                }
                
                // Hack to get around Mvvmcross bug.
                _autoOrdersEnabled = value;
                RaisePropertyChanged(() => AutoOrdersEnabled);
                InvokeAutoOrdersEnabledChanged();
            }
        }

        public event EventHandler AutoOrdersEnabledChanged = delegate { };

        private void InvokeAutoOrdersEnabledChanged()
        {
            AutoOrdersEnabledChanged(this, EventArgs.Empty);
        }

        public bool FullOrderMargining
        {
            get { return _fullOrderMargining; }
            set
            {
                if (value == _fullOrderMargining)
                {
                    return;
                }
                
                // Hack to get around Mvvmcross bug.
                _fullOrderMargining = value;
                RaisePropertyChanged(() => FullOrderMargining);
                InvokeFullOrderMarginingChanged();
            }
        }

        public event EventHandler FullOrderMarginingChanged = delegate { };

        private void InvokeFullOrderMarginingChanged()
        {
            FullOrderMarginingChanged(this, EventArgs.Empty);
        }

        public LimitedRiskSettingsDto ToDto()
        {
            // The reverse of Update: a new DTO built from the current four values.
            var dto = new LimitedRiskSettingsDto(LimitedRiskType, GuaranteedOrderChargeMethod, AutoOrdersEnabled, FullOrderMargining);
            return dto;
        }

        public bool Equals(LimitedRiskSettingsViewModel other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares the same four settings that GetHashCode mixes, so equal instances get equal
            // hashes.
            return LimitedRiskType == other.LimitedRiskType && GuaranteedOrderChargeMethod == other.GuaranteedOrderChargeMethod && AutoOrdersEnabled == other.AutoOrdersEnabled && FullOrderMargining == other.FullOrderMargining;
        }

        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance with the same settings.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return Equals((LimitedRiskSettingsViewModel)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: if the type casts to 1, the charge method to 2, AutoOrdersEnabled is
                // false and FullOrderMargining true, the steps give 1, then 397 ^ 2 = 399, then
                // 399 * 397 = 158403 ^ 0 = 158403, then 158403 * 397 = 62885991 ^ 1 = 62885990.
                // unchecked lets the products wrap instead of throwing; the settings are mutable,
                // so the hash changes with them.
                var hashCode = (int)LimitedRiskType;
                hashCode = (hashCode * 397) ^ (int)GuaranteedOrderChargeMethod;
                hashCode = (hashCode * 397) ^ AutoOrdersEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ FullOrderMargining.GetHashCode();
                return hashCode;
            }
        }
    }
}
