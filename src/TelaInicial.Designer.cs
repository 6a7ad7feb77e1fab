namespace GerenciadorImpressao
{
    partial class TelaInicial
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TelaInicial));
            cboImpressora1 = new ComboBox();
            cboImpressora2 = new ComboBox();
            button1 = new Button();
            label1 = new Label();
            label2 = new Label();
            ButtonEtiqueta = new Button();
            ButtonRecibo = new Button();
            pictureBox1 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // cboImpressora1
            // 
            cboImpressora1.DropDownStyle = ComboBoxStyle.DropDownList;
            cboImpressora1.FormattingEnabled = true;
            cboImpressora1.Location = new Point(50, 84);
            cboImpressora1.Margin = new Padding(4);
            cboImpressora1.Name = "cboImpressora1";
            cboImpressora1.Size = new Size(603, 29);
            cboImpressora1.TabIndex = 0;
            // 
            // cboImpressora2
            // 
            cboImpressora2.DropDownStyle = ComboBoxStyle.DropDownList;
            cboImpressora2.FormattingEnabled = true;
            cboImpressora2.Location = new Point(49, 182);
            cboImpressora2.Margin = new Padding(4);
            cboImpressora2.Name = "cboImpressora2";
            cboImpressora2.Size = new Size(604, 29);
            cboImpressora2.TabIndex = 1;
            // 
            // button1
            // 
            button1.BackColor = SystemColors.GradientActiveCaption;
            button1.BackgroundImageLayout = ImageLayout.Zoom;
            button1.FlatStyle = FlatStyle.Popup;
            button1.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Point);
            button1.ImageAlign = ContentAlignment.MiddleRight;
            button1.Location = new Point(49, 315);
            button1.Margin = new Padding(4);
            button1.Name = "button1";
            button1.Size = new Size(606, 87);
            button1.TabIndex = 6;
            button1.Text = "Aplicar Configuração";
            button1.UseVisualStyleBackColor = false;
            button1.Click += buttonAplicarConfiguracoes_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(51, 59);
            label1.Margin = new Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new Size(167, 21);
            label1.TabIndex = 3;
            label1.Text = "Impressora de Recibos";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(51, 157);
            label2.Margin = new Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new Size(176, 21);
            label2.TabIndex = 4;
            label2.Text = "Impressora de Etiquetas";
            // 
            // ButtonEtiqueta
            // 
            ButtonEtiqueta.BackColor = SystemColors.GradientActiveCaption;
            ButtonEtiqueta.FlatStyle = FlatStyle.Popup;
            ButtonEtiqueta.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Point);
            ButtonEtiqueta.Location = new Point(489, 139);
            ButtonEtiqueta.Margin = new Padding(4);
            ButtonEtiqueta.Name = "ButtonEtiqueta";
            ButtonEtiqueta.Size = new Size(166, 39);
            ButtonEtiqueta.TabIndex = 18;
            ButtonEtiqueta.Text = "Teste Etiqueta";
            ButtonEtiqueta.UseVisualStyleBackColor = false;
            ButtonEtiqueta.Click += ButtonTesteEtiqueta_Click;
            // 
            // ButtonRecibo
            // 
            ButtonRecibo.BackColor = SystemColors.GradientActiveCaption;
            ButtonRecibo.FlatStyle = FlatStyle.Popup;
            ButtonRecibo.Font = new Font("Segoe UI", 11F, FontStyle.Regular, GraphicsUnit.Point);
            ButtonRecibo.Location = new Point(489, 38);
            ButtonRecibo.Margin = new Padding(4);
            ButtonRecibo.Name = "ButtonRecibo";
            ButtonRecibo.Size = new Size(166, 39);
            ButtonRecibo.TabIndex = 17;
            ButtonRecibo.Text = "Teste Recibo";
            ButtonRecibo.UseVisualStyleBackColor = false;
            ButtonRecibo.Click += buttonTesteRecibo_click;
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = SystemColors.GradientActiveCaption;
            pictureBox1.Location = new Point(555, 335);
            pictureBox1.Margin = new Padding(4);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(87, 48);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 19;
            pictureBox1.TabStop = false;
            pictureBox1.Click += buttonAplicarConfiguracoes_Click;
            // 
            // TelaInicial
            // 
            AutoScaleDimensions = new SizeF(9F, 21F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(701, 419);
            Controls.Add(pictureBox1);
            Controls.Add(ButtonEtiqueta);
            Controls.Add(ButtonRecibo);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(button1);
            Controls.Add(cboImpressora2);
            Controls.Add(cboImpressora1);
            Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point);
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TelaInicial";
            Opacity = 0D;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += TelaInicial_Carregar;
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        public ComboBox cboImpressora1;
        public ComboBox cboImpressora2;
        public Button button1;
        public Label label1;
        public Label label2;
        public Button ButtonEtiqueta;
        public Button ButtonRecibo;
        public PictureBox pictureBox1;
    }
}
