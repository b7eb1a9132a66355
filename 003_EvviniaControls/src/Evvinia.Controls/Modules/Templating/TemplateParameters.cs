using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.DetailView;
using Evvinia.Utils;

namespace Evvinia.Controls
{
    /// <summary>
    /// A neat way of allowing special parameters to be passed to a template through
    /// it's properies. It uses generics to do this.
    /// </summary>
    public class TemplateParameters
    {
        /// <summary>
        /// A variable length set that will allow any number of arbitrary parameters to be passed in
        /// </summary>
        public Set<String> ArbitraryData;

        public Dictionary<String, object> Parameters;

        /// <summary>
        /// List of images that will be added to the list view
        /// used in tabed templates that use images to determine
        /// the heading of the template
        /// </summary>
        private ImageList templateImages;

        /// <summary>
        /// Are the added elements going to be visible or not?
        /// Useful to use images do draw cool looking backgrounds
        /// rather than on the elements, hence they must show.
        /// </summary>
        private Boolean elementsVisible;


        /// <summary>
        /// An empty template, simply a reference as using 
        /// new throughout the code is inefficient.
        /// Because these properties are suppose to be lists, and list
        /// do not work like value types (such as System.Drawing.Color)
        /// they are not inited in their full form, and up to the user to 
        /// deal with.
        /// </summary>
        private static TemplateParameters empty;
       

        /// <summary>
        /// Define the empty template to have empty elements
        /// </summary>
        static TemplateParameters()
        {
            Empty = new TemplateParameters
                    {
                        TemplateImages = new ImageList(),
                        ElementsVisible = false,
                        ArbitraryData = new Set<String>()
                    };
        }

        /// <summary>
        /// Construct it with the arbitrary sets in mind
        /// </summary>
        public TemplateParameters()
        {
            ArbitraryData = new Set<String>();
        }

        /// <summary>
        /// Construct the Template parameters based on some 
        /// wildcard data
        /// </summary>
        /// <param name="parameters"></param>
        public TemplateParameters(Dictionary<String, Object> parameters)
        {
            TemplateImages = null;
            ElementsVisible = false;
            ArbitraryData = new Set<String>();
            Parameters = parameters;
        }

        #region public properties
        public ImageList TemplateImages
        {
            get { return templateImages; }
            set { templateImages = value; }
        }

        public bool ElementsVisible
        {
            get { return elementsVisible; }
            set { elementsVisible = value; }
        }

        public static TemplateParameters Empty
        {
            get { return empty; }
            private set { empty = value; }
        }
        #endregion              

        /// <summary>
        /// Dynamically gets a parameters based on the T specified
        /// and the string passed in at runtime.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="paramName"></param>
        /// <returns></returns>
        public T GetParameter<T>(String paramName)
        {
            Object tempObject = Parameters[paramName];
            
            //since we're using generics
            return (T)tempObject;
        }

        public void SetParameter<T>(String paramName, T value)
        {
            if (Parameters == null)
            {
                Parameters = new Dictionary<string, object>();
            }

            Parameters.Add(paramName, value);
        }

        #region Implicit Conversions
        /// <summary>
        /// Implicit conversion of the ImageList data type to the
        /// TemplateParameters, for backward compatability
        /// </summary>
        /// <param name="imageList"></param>
        /// <returns></returns>
        public static implicit operator TemplateParameters(ImageList imageList)
        {
            if (imageList != null)
            {
                return new TemplateParameters
                       {
                           TemplateImages = imageList,
                           ElementsVisible = true,
                           ArbitraryData = new Set<String>()
                       };
            }
            return Empty;
        }

        /// <summary>
        /// Implicit representation of the Set of strings passed int he second parameter or a template
        /// </summary>
        /// <param name="arbitrary"></param>
        /// <returns></returns>
        public static implicit operator TemplateParameters(Set<String> arbitrary)
        {
            if (arbitrary != null)
            {
                return new TemplateParameters
                       {
                           TemplateImages = new ImageList(),
                           ElementsVisible = false,
                           ArbitraryData = arbitrary
                       };
            }
            return Empty;
        }

        #endregion
    }
}
