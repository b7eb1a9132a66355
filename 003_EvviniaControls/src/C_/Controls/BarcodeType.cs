using System;
using System.ComponentModel;
using Evvinia;
using Evvinia.Utils;

namespace Evvinia.Controls
{
    /// <summary>
    /// Represents a type of barcode e.g. &lt;CODE39 enable length=15&gt; or &lt;I2OF5 enable range=8:100&gt;
    /// </summary>
    public class BarcodeType : Component
    {
        Evvinia.WindowsCE.ScanningCF2.Symbology symbology;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The required length of a barcode that must be read in for the symbology
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// The maximum length of a barcode that must be read in for the symbology
        /// </summary>
        public int MaxLength { get; set; }

        /// <summary>
        /// The minimum length of a barcode that must be read in for the symbology
        /// </summary>
        public int MinLength { get; set; }

        /// <summary>
        /// The enabled state of the symbology
        /// </summary>
        public bool Enabled { get; set; }

        public Evvinia.WindowsCE.ScanningCF2.Symbology Symbology
        {
            set
            {
                symbology = value;
            }
        }

        /// <summary>
        /// Disables the symbology
        /// </summary>
        public void DisableProperties()
        {
            if (symbology != null)
            {
                symbology.Enabled = false;
            }
        }

        /// <summary>
        /// Updates the properties and enables the symbology
        /// </summary>
        public void EnableProperties()
        {
            if (symbology != null)
            {
                if (symbology is Evvinia.WindowsCE.ScanningCF2.SymbologyWithLengthSupport)
                {
                    Evvinia.WindowsCE.ScanningCF2.SymbologyWithLengthSupport symbol = symbology as Evvinia.WindowsCE.ScanningCF2.SymbologyWithLengthSupport;

                    symbol.Length = this.Length;
                    symbol.MinLength = this.MinLength;
                    symbol.MaxLength = this.MaxLength;
                    symbol.Enabled = this.Enabled;
                }
                else if (MinLength != 0 || MaxLength != 0 || Length != 0)
                {
                    throw new ArgumentException(string.Format("Symbology does not have length support"));
                }
                symbology.Enabled = true;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public BarcodeType()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor that adds this object to the container
        /// </summary>
        public BarcodeType(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        /// <summary>
        /// Constructor that parses a Mn parse command and inserts it into this object.
        /// </summary>
        /// <param name="command">The Mn parse command</param>
        public BarcodeType(Evvinia.Utils.FluentParseCommand command)
        {
            switch (command.Parameters.Count)
            {
                case 1:
                    {
                        Evvinia.Utils.FluentParseParameter parameter = command.Parameters[0];

                        switch (parameter.ParameterType)
                        {
                            // Range of values for length of barcode
                            case Evvinia.Utils.FluentParseParameterType.IntegerList:
                                MinLength = parameter.IntListValue[0];
                                MaxLength = parameter.IntListValue[1];
                                break;

                            // 'Length' barcode type
                            case Evvinia.Utils.FluentParseParameterType.Integer:
                                Length = parameter.IntValue;
                                break;

                            default:
                                break;
                        }

                        break;
                    }
                
                // 'Dual Length' barcode type 
                case 2:
                    {
                        Evvinia.Utils.FluentParseParameter param1 = command.Parameters[0];
                        Evvinia.Utils.FluentParseParameter param2 = command.Parameters[1];

                        MinLength = System.Math.Max(param1.IntValue, param2.IntValue);
                        MaxLength = System.Math.Min(param1.IntValue, param2.IntValue);
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Merges two single length barcode types together
        /// </summary>
        /// <param name="length">The first length type used in the merge</param>
        /// <param name="length2">The second length type used in the merge</param>
        /// <returns>The merged type</returns>
        private BarcodeType MergeTwoLengths(BarcodeType length, BarcodeType length2)
        {
            if (length.Length == length2.Length)
            {
                return new BarcodeType()
                {
                    Enabled = true,
                    Length = length.Length
                };
            }

            return new BarcodeType()
            {
                Enabled = true,
                MaxLength = System.Math.Min(length.Length, length2.Length),
                MinLength = System.Math.Max(length.Length, length2.Length)
            };
        }

        /// <summary>
        /// Merges a single length barcode type with a dual length one
        /// </summary>
        /// <param name="length">The single length type used in the merge</param>
        /// <param name="dual">The dual length type used in the merge</param>
        /// <returns>The merged type</returns>
        private BarcodeType MergeLengthAndDual(BarcodeType length, BarcodeType dual)
        {
            if (length.Length == dual.MinLength || length.Length == dual.MaxLength)
            {
                return new BarcodeType()
                {
                    Enabled = true,
                    MaxLength = dual.MaxLength,
                    MinLength = dual.MinLength
                };
            }
            else
            {
                return new BarcodeType()
                {
                    Enabled = true,
                    MinLength = System.Math.Min(length.Length, dual.MaxLength),
                    MaxLength = System.Math.Max(length.Length, dual.MinLength)
                };
            }
        }

        /// <summary>
        /// Merges a single length barcode type with a range one
        /// </summary>
        /// <param name="length">The single length type used in the merge</param>
        /// <param name="range">The range type used in the merge</param>
        /// <returns>The merged type</returns>
        private BarcodeType MergeLengthAndRange(BarcodeType length, BarcodeType range)
        {
            if (range.MinLength <= length.Length && length.Length <= range.MaxLength)
            {
                return new BarcodeType()
                {
                    Enabled = true,
                    MinLength = range.MinLength,
                    MaxLength = range.MaxLength
                };
            }
            else if (length.Length < range.MinLength)
            {
                return new BarcodeType()
                {
                    Enabled = true,
                    MinLength = length.Length,
                    MaxLength = range.MaxLength
                };
            }
            else
            {
                return new BarcodeType()
                {
                    Enabled = true,
                    MinLength = range.MinLength,
                    MaxLength = length.Length
                };
            }
        }

        /// <summary>
        /// Merges two dual length barcode types together
        /// </summary>
        /// <param name="dual">The first dual length type used in the merge</param>
        /// <param name="dual2">The second dual length type used in the merge</param>
        /// <returns>The merged type</returns>
        private BarcodeType MergeTwoDuals(BarcodeType dual, BarcodeType dual2)
        {
            if (dual.MinLength == dual2.MinLength && dual.MaxLength == dual2.MaxLength)
            {
                return new BarcodeType()
                {
                    Enabled = true,
                    MinLength = dual.MinLength,
                    MaxLength = dual.MaxLength
                };
            }
            else
            {
                return new BarcodeType()
                {
                    Enabled = true,
                    MinLength = System.Math.Min(System.Math.Min(dual.MinLength, dual2.MinLength), System.Math.Min(dual.MaxLength, dual2.MaxLength)),
                    MaxLength = System.Math.Max(System.Math.Max(dual.MinLength, dual2.MinLength), System.Math.Max(dual.MaxLength, dual2.MaxLength))
                };
            }
        }

        /// <summary>
        /// Merges a dual length barcode type with a range one
        /// </summary>
        /// <param name="dual">The dual length type used in the merge</param>
        /// <param name="range">The range type used in the merge</param>
        /// <returns>The merged type</returns>
        private BarcodeType MergeDualAndRange(BarcodeType dual, BarcodeType range)
        {
            if ((range.MinLength <= dual.MinLength && dual.MinLength <= range.MaxLength) && (range.MinLength <= dual.MaxLength && dual.MaxLength <= range.MaxLength))
            {
                return new BarcodeType()
                {
                    Enabled = true,
                    MinLength = range.MinLength,
                    MaxLength = range.MaxLength
                };
            }
            else
            {
                return new BarcodeType()
                {
                    Enabled = true,
                    MinLength = System.Math.Min(range.MinLength, dual.MaxLength),
                    MaxLength = System.Math.Max(range.MaxLength, dual.MinLength)
                };
            }
        }

        /// <summary>
        /// Merges two range barcode types together
        /// </summary>
        /// <param name="range">The first range type used in the merge</param>
        /// <param name="range2">The second range type used in the merge</param>
        /// <returns>The merged type</returns>
        private BarcodeType MergeTwoRanges(BarcodeType range, BarcodeType range2)
        {
            return new BarcodeType()
            {
                Enabled = true,
                MinLength = System.Math.Min(range.MinLength, range2.MinLength),
                MaxLength = System.Math.Max(range.MaxLength, range2.MaxLength)
            };
        }


        /// <summary>
        /// Flags whether this barcode type is a single length type e.g. &lt;CODE39 enable length=15&gt;
        /// </summary>
        private bool IsLength
        {
            get
            {
                return (Length != 0);
            }
        }

        /// <summary>
        /// Flags whether this barcode type is a dual length type e.g. &lt;CODE39 enable length=15,5&gt;
        /// </summary>
        private bool IsDualLength
        {
            get
            {
                return Length == 0 && MinLength > MaxLength;
            }
        }

        /// <summary>
        /// Flags whether this barcode type is a range type e.g. &lt;CODE39 enable length=10:15&gt;
        /// </summary>
        private bool IsRange
        {
            get
            {
                return Length == 0 && MaxLength > MinLength;
            }
        }

        /// <summary>
        /// Merges another barcode type with this one e.g. the enabled states and the min/max lengths are merged together
        /// </summary>
        /// <param name="value">The other length type used in the merge</param>
        /// <returns>The merged type</returns>
        public BarcodeType Merge(BarcodeType value)
        {
            if (IsLength)
            {
                if (value.IsLength)
                {
                    return MergeTwoLengths(this, value);
                }
                else if (value.IsDualLength)
                {
                    return MergeLengthAndDual(this, value);
                }
                else if (value.IsRange)
                {
                    return MergeLengthAndRange(this, value);
                }
                else
                {
                    return this;
                }
            }
            else if (IsDualLength)
            {
                if (value.IsLength)
                {
                    return MergeLengthAndDual(value, this);
                }
                else if (value.IsDualLength)
                {
                    return MergeTwoDuals(this, value);
                }
                else if (value.IsRange)
                {
                    return MergeDualAndRange(this, value);
                }
                else
                {
                    return this;
                }
            }
            else if (IsRange)
            {
                if (value.IsLength)
                {
                    return MergeLengthAndRange(value, this);
                }
                else if (value.IsDualLength)
                {
                    return MergeDualAndRange(value, this);
                }
                else if (value.IsRange)
                {
                    return MergeTwoRanges(this, value);
                }
                else
                {
                    return this;
                } 
            }
            else
            {
                return value;
            }
        }

       

        /// <summary>
        /// Returns the Mn parameters associated with this barcode type
        /// </summary>
        /// <returns>The string containing the Mn parameters</returns>
        public string Parameters()
        {
            if (IsLength)
            {
                return string.Format("({0})", this.Length);
            }
            else if (IsDualLength)
            {
                return string.Format("({0},{1})", this.MinLength, this.MaxLength);
            }
            else if (IsRange)
            {
                return string.Format("({0}:{1})", this.MinLength, this.MaxLength);
            }
            else
            {
                return "()";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
