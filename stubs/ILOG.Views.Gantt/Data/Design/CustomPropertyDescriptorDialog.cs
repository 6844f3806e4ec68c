// Stand-in for the ILOG Gantt design-time CustomPropertyDescriptorDialog (missing from the
// partial source of ILOG.Views.Gantt), written from its caller
// CustomPropertyDescriptorCollectionEditor: built with the property base type, it is given the
// model's custom property collection and, after OK, hands back the edited collection. A plain
// form listing the custom properties, with Add (name and type) and Remove.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ILOG.Views.Gantt.Data.Design
{
    internal class CustomPropertyDescriptorDialog : Form
    {
        private Type _baseType;
        private CustomPropertyDescriptorCollection _descriptors;
        private ListBox _list = new ListBox();
        private TextBox _name = new TextBox();
        private ComboBox _type = new ComboBox();

        public CustomPropertyDescriptorDialog(Type baseType)
        {
            _baseType = baseType;
            Text = "Custom Properties";
            ClientSize = new Size(420, 300);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;

            _list.SetBounds(8, 8, 260, 250);
            _name.SetBounds(276, 8, 136, 20);
            _type.SetBounds(276, 36, 136, 20);
            _type.DropDownStyle = ComboBoxStyle.DropDownList;
            _type.Items.AddRange(new object[] { typeof(string), typeof(int), typeof(float), typeof(double), typeof(bool), typeof(DateTime), typeof(TimeSpan) });
            _type.SelectedIndex = 0;

            Button add = new Button();
            add.Text = "Add";
            add.SetBounds(276, 64, 136, 24);
            add.Click += new EventHandler(AddClick);
            Button remove = new Button();
            remove.Text = "Remove";
            remove.SetBounds(276, 94, 136, 24);
            remove.Click += new EventHandler(RemoveClick);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(256, 268, 76, 24);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(336, 268, 76, 24);

            Controls.AddRange(new Control[] { _list, _name, _type, add, remove, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The collection edited: a copy of the one given, read back after OK.
        /// </summary>
        public CustomPropertyDescriptorCollection PropertyDescriptorCollection
        {
            get { return _descriptors; }
            set
            {
                _descriptors = new CustomPropertyDescriptorCollection(value != null ? value.ComponentType : _baseType);
                if (value != null)
                {
                    foreach (PropertyDescriptor pd in value)
                        _descriptors.Add(pd);
                }
                FillList();
            }
        }

        private void FillList()
        {
            _list.Items.Clear();
            foreach (PropertyDescriptor pd in _descriptors)
                _list.Items.Add(pd.Name);
        }

        private void AddClick(object sender, EventArgs e)
        {
            string name = _name.Text.Trim();
            if (name.Length == 0 || _descriptors[name] != null)
                return;
            _descriptors.Add(name, (Type)_type.SelectedItem, null);
            _name.Text = "";
            FillList();
        }

        private void RemoveClick(object sender, EventArgs e)
        {
            if (_list.SelectedItem != null)
            {
                _descriptors.Remove((string)_list.SelectedItem);
                FillList();
            }
        }
    }
}
