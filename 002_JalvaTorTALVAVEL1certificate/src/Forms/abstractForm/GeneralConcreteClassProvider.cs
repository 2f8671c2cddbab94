using System.ComponentModel;
using System.Windows.Forms;

namespace JalvaTor.TALVAVEL1_certificate.Forms.abstractForm
{
    /// <summary>
    /// Описание типа для абстрактных форм ([TypeDescriptionProvider] у Page): описывает их как Form.
    /// </summary>
    public class GeneralConcreteClassProvider : TypeDescriptionProvider
    {
        public GeneralConcreteClassProvider()
            : base(TypeDescriptor.GetProvider(typeof(Form)))
        {
        }
    }
}
